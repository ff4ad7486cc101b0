/*
 * Base for camera post effects. The _Material property builds a material from the assigned shader
 * on first use and caches it for subclasses such as GaussianBlur.
 */
using UnityEngine;

/// <summary>
/// 屏幕后效处理基础类，提供Shader资源和Material的接口
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class PostEffectBase : MonoBehaviour
{
    /// <summary>
    /// Shader资源接口
    /// </summary>
    public Shader shader;

    /// <summary>
    /// 材质接口属性
    /// </summary>
    public Material _Material
    {
        get
        {
            // If creation returned null, the next access tries again.
            if (_material == null)
            {
                _material = GenerateMaterial(shader);
            }

            return _material;
        }
    }

    private Material _material;

    /// <summary>
    /// 生成Shader资源的material
    /// </summary>
    protected Material GenerateMaterial(Shader shader)
    {
        // Returns null for a missing or unsupported shader, so callers check _Material before
        // using it.
        if (shader == null)
        {
            return null;
        }

        if (!shader.isSupported)
        {
            return null;
        }

        Material material = new Material(shader);
        // DontSave keeps the generated material out of saved scenes and assets.
        material.hideFlags = HideFlags.DontSave;
        if (material)
        {
            return material;
        }

        return null;
    }
}
