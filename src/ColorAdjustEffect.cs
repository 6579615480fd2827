/*
 * Applies brightness, contrast and saturation to the camera image on every rendered frame. It
 * passes the inspector values to the shader material from PostEffectBase and draws the source
 * through it.
 */
using UnityEngine;

public class ColorAdjustEffect : PostEffectBase
{
    [Header("亮度")]
    [Range(0, 3)]
    public float brightness = 1;
    [Header("对比度")]
    [Range(0, 3)]
    public float contrast = 1;
    [Header("饱和度")]
    [Range(0, 3)]
    public float saturation = 1;

    [Header("最低亮度")]
    public float m_min_brightness = 0.4f;
    [Header("最大亮度")]
    public float m_max_brightness = 1f;

    private float m_max;
    private float m_min;
    private float m_mid;
    private int m_hour;

    // Start is called before the first frame update
    void Start()
    {
        m_max = m_max_brightness;
        m_min = m_min_brightness;
        // With the defaults, m_mid = (1 + 0.4) / 2 = 0.7.
        m_mid = (m_max_brightness + m_min_brightness) / 2;
    }
    // Update is called once per frame
    void Update()
    {
    }
    private void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        if (_Material)
        {
            _Material.SetFloat("_Brightness", brightness);
            _Material.SetFloat("_Saturation", saturation);
            _Material.SetFloat("_Contrast", contrast);
            Graphics.Blit(src, dest, _Material);
        }
        else
        {
            // With no material, because the shader is missing or unsupported, the image is copied
            // unchanged so the screen still shows.
            Graphics.Blit(src, dest);
        }
    }
}
