/*
 * Offsets the transform's local position with Perlin noise for a set time, then returns it to the
 * position recorded in Start. Callers reach it through the static instance and either reuse the
 * stored settings or overwrite them first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public static CameraShake instance;
    [Header("震动参数")]
    [Tooltip("最大震动强度")]
    public float maxShakeIntensity = 0.1f;
    [Tooltip("震动持续时间(秒)")]
    public float shakeDuration = 0.5f;
    [Tooltip("震动频率(值越高震动越快)")]
    public float shakeFrequency = 25f;
    [Tooltip("是否启用平滑衰减")]
    public bool enableSmoothDecay = true;

    private Vector3 originalPosition;
    /// <summary>
    /// Guards against a second coroutine; while it is true, plain Shake calls are dropped.
    /// </summary>
    private bool isShaking;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        originalPosition = transform.localPosition;
    }

    public void Shake()
    {
        if (!isShaking)
        {
            StartCoroutine(DoShake());
        }
    }

    /// <summary>
    /// The fields are replaced even during a shake, and the running loop reads them every frame, so
    /// a call mid-shake changes the shake already in progress.
    /// </summary>
    public void Shake(float intensity, float duration,float frequency)
    {
        maxShakeIntensity = intensity;
        shakeDuration = duration;
        shakeFrequency = frequency;
        Shake();
    }

    private IEnumerator DoShake()
    {
        isShaking = true;
        float elapsed = 0f;

        while (elapsed < shakeDuration)
        {
            // With decay on, intensity falls linearly to zero: at 0.25 s of a 0.5 s shake it is
            // half the maximum.
            float currentIntensity = enableSmoothDecay
                ? maxShakeIntensity * (1f - (elapsed / shakeDuration))
                : maxShakeIntensity;

            // Times two minus one maps the noise from about 0..1 to about -1..1. Sampling the two
            // axes separately keeps x and y from moving together.
            float noiseX = Mathf.PerlinNoise(Time.time * shakeFrequency, 0) * 2f - 1f;
            float noiseY = Mathf.PerlinNoise(0, Time.time * shakeFrequency) * 2f - 1f;

            transform.localPosition = originalPosition + new Vector3(
                noiseX * currentIntensity,
                noiseY * currentIntensity,
                0
            );

            elapsed += Time.deltaTime;
            yield return null;
        }

        transform.localPosition = originalPosition;
        isShaking = false;
    }
}
