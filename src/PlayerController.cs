/*
 * Reads Lean Touch taps and the space key to make a character jump, allowing two jumps before it
 * lands on an object tagged "ground". A tap in the menu also starts the game, and an
 * obstacle-layer trigger raises game over. The win event plays a sound and sets the win animation.
 * While playing, a character left of x = 0 drifts right at a rate tied to game speed.
 */
using Lean.Touch;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Counts jumps since the last landing; Jump refuses at 2, which gives a double jump.
    /// </summary>
    public int jumpIndex;

    [Header("Movement")]
    public float jumpTimeMax = 0.2f;
    public float jumpForce = 20f;
    public float gravityScale = 10f;

    [SerializeField] private float groundCheckDistance = 0.3f;
    public float moveBakSpeed = 0.01f;

    [Header("Collision")]
    public LayerMask groundLayer;
    public LayerMask obstacleLayer;

    private Rigidbody2D rb;
    private bool isGrounded;

    [Header("音频")]
    public AudioClip[] jumpAudio;
    public AudioClip winAudio;
    public Animator ani;
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static events from calling a
    /// disabled or destroyed player.
    /// </summary>
    private void OnEnable()
    {
        LeanTouch.OnFingerDown += OnFingerDown;
        EventHander.OnWinEvent += EventHander_OnWinEvent;
    }

    private void EventHander_OnWinEvent()
    {
        //播放音效
        SoundManager.instance.PlaySound(winAudio);
        ani.SetBool("win", true);
    }

    private void OnDisable()
    {
        LeanTouch.OnFingerDown -= OnFingerDown;
        EventHander.OnWinEvent -= EventHander_OnWinEvent;
    }

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        rb.gravityScale = gravityScale;
    }

    void Update()
    {
        if (GameManager.Instance.currentState != GameState.Playing)
        {
            return;
        }
        HandleInput();

        // With the defaults, speed 10 moves the character 0.1 units per second back toward zero.
        if (transform.position.x<0)
        {
            transform.Translate(moveBakSpeed *Time.deltaTime* GameManager.Instance.gameSpeed,0,0);
        }
       
    }

    /// <summary>
    /// Ground state is reset by OnCollisionEnter2D on a "ground" tag; this raycast check isn't
    /// called anywhere.
    /// </summary>
    void CheckGrounded()
    {
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.down, groundCheckDistance, groundLayer);
        isGrounded = hit.collider != null;

        if (isGrounded)
        {
            jumpIndex = 0;
            ani.SetInteger("jumpIndex", jumpIndex);
        }
    }

    void HandleInput()
    {
        // Space is read only during play, while taps are handled in the menu too, which is how the
        // first tap starts the game.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Jump();   
        }
    }

  

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Converts the layer index into a bit to test against the mask; an obstacle-layer trigger
        // ends the run unless it has already ended.
        if (((1 << other.gameObject.layer) & obstacleLayer) != 0 && GameManager.Instance.currentState != GameState.GameOver)
        {
            EventHander.CallOnGameOverEvent();
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("ground"))
        {
            jumpIndex = 0;
            ani.SetInteger("jumpIndex", jumpIndex);
        }
    }
    private void OnFingerDown(LeanFinger obj)
    {
        // The first tap both starts the game and jumps; after a win or loss a tap does nothing.
        if (GameManager.Instance.currentState==GameState.GameOver)
        {
            return;
        }
        if (GameManager.Instance.currentState==GameState.Menu)
        {
            EventHander.CallOnGameStartEvent();
        }
        Jump();
    }

    void Jump()
    {
        if (jumpIndex >= 2)
        {
            return;
        }

        // The animator gets the count before the increment, so it sees 0 on the first jump and 1
        // on the second.
        ani.SetInteger("jumpIndex", jumpIndex);
        //播放跳跃音效
        SoundManager.instance.PlaySound(jumpAudio[Random.Range(0,jumpAudio.Length)]);
        // Replacing the vertical velocity makes each jump equally high whether the character is
        // rising or falling.
        rb.velocity = new Vector2(rb.velocity.x, jumpForce);
        jumpIndex++;
    }
}
