using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 屏幕亮度后处理效果
/// </summary>
[ExecuteInEditMode]
public class Lightness : MonoBehaviour
{
    #region Var

    /// <summary>
    /// 后处理Shader材质
    /// </summary>
    [SerializeField]
    private Material _Material;

    #endregion

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (_Material)
        {
            // All brightness work is done by the material's shader. With no material assigned,
            // the source is passed through unchanged.
            Graphics.Blit(source, destination, _Material);
        }
        else
        {
            Graphics.Blit(source, destination);
        }
    }
}
