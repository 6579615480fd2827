/*
 * Base for camera screen effects: _Material builds a material from the assigned shader on first
 * access and caches it for subclasses such as ColorAdjustEffect.
 */
using UnityEngine;

//后处理屏幕效果脚本
[ExecuteInEditMode]//设置属性,编辑模式下执行脚本逻辑,非游戏运行状态
[RequireComponent(typeof(Camera))]//设置属性 如果目标物体没有Camera组件则添加
public class PostEffectBase : MonoBehaviour
{
    public Shader shader;//创建一个shader编辑器可见
    private Material _material;//实例化shader成一个材质

    //返回材质 //只读属性,材质为空，并且Shader存在，并且摄像机有Shader组件 ，
    //返回一个新的材质，它有这个使用这个shader,否则返回材质
    public Material _Material
    {
        get
        {
            if (_material == null)
            {
                // While the shader is missing or unsupported, the result is null and nothing is
                // cached, so every access tries again.
                _material = GenerateMaterial(shader);
            }
            return _material;
        }
    }
    //生成材质
    protected Material GenerateMaterial(Shader shader)
    {
        if (shader == null)
        {
            return null;
        }
        if (!shader.isSupported)
        {
            return null;
        }
        Material material = new Material(shader);
        material.hideFlags = HideFlags.DontSave;//设置材质不会被存储
        if (material)
        {
            return material;
        }
        else
        {
            return null;
        }
    }
}
