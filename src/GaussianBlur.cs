/*
 * Blurs the camera image in three steps. The frame is shrunk into a temporary texture, blurred by
 * repeated vertical and horizontal passes of the PostEffectBase material, and copied to the
 * destination.
 */
using UnityEngine;

/// <summary>
/// 高斯模糊屏幕后处理效果 
/// </summary>
[ExecuteInEditMode]
public class GaussianBlur : PostEffectBase {

    /// <summary>
    /// 模糊半径
    /// </summary>
    public float BlurRadius = 1.0f;

    /// <summary>
    /// 缩放系数
    /// </summary>
    public int downSample = 2;

    /// <summary>
    /// 迭代次数
    /// </summary>
    public int iteration = 1;


    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (_Material)
        {
            //申请RenderTexture
            RenderTexture rt1 = RenderTexture.GetTemporary(source.width >> downSample, source.height >> downSample, 0, source.format);
            // Both textures are the source size shifted right by downSample; for example,
            // 1920x1080 with downSample 2 gives 480x270.
            RenderTexture rt2 = RenderTexture.GetTemporary(source.width >> downSample, source.height >> downSample, 0, source.format);

            Graphics.Blit(source, rt1);

            // Each iteration runs two passes, first with BlurRadius as the vertical offset and
            // then as the horizontal one, ping-ponging so the result always ends in rt1.
            for (int i = 0; i < iteration; i++)
            {
                _Material.SetVector("_offsets", new Vector4(0, BlurRadius, 0, 0));
                Graphics.Blit(rt1, rt2, _Material);

                _Material.SetVector("_offsets", new Vector4(BlurRadius, 0, 0, 0));
                Graphics.Blit(rt2, rt1, _Material);
            }

            // This plain copy scales the small blurred texture back up to the destination size.
            Graphics.Blit(rt1, destination);

            //释放资源
            RenderTexture.ReleaseTemporary(rt1);
            RenderTexture.ReleaseTemporary(rt2);
        }
    }
}
