/*
 * Holds a brush's serialized settings and the material that stamps it: brush texture, color, size,
 * UV set and the target draw texture. Each setter stores its value and pushes it to a shader
 * property, for example _BrushTex, _Color, _Size or _MainTex. DefaultInit builds the material and
 * must run before any setter, because every setter writes into brushMatarial.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Brush
{

    //笔刷类型
    public enum BrushUvType
    {
        UV1,
        UV2
    }

    //笔刷大小
    [Range(1.0f, 100f)]
    public float size;

    //笔刷贴图
    public Texture2D cursor;

    //笔刷颜色
    public Color brushColor;

    //笔刷材质
    public Material brushMatarial;

    //笔刷类型
    public BrushUvType brushUV = BrushUvType.UV2;

    //笔刷着色器
    [HideInInspector]
    public Shader brushShader;

    //涂画所使用的贴图
    [HideInInspector]
    public RenderTexture drawTexture;

    //初始化笔刷
    public void DefaultInit()
    {
        //首先是设置笔刷贴图
        if (cursor == null)
        {
            // A missing cursor is logged as an error, and a fallback texture is loaded from
            // Resources/Textures/brushtexture.
            Debug.LogError("请设置画笔贴图");
            //给予画笔贴图的图集
            cursor = Resources.Load<Texture2D>("Textures/brushtexture");
        }

        //设置笔刷的材质
        brushMatarial = Resources.Load<Material>("Materails/BrushMaterial");
        //设置笔刷着色器
        brushShader = Resources.Load<Shader>("Shader/Brush");

        if (brushShader == null)
        {
            Debug.Log("画笔shader丢失: path ‘Resources/Shader/Brush’ 创建失败");
            // Returning here skips the setters, so cursor, color and size are never pushed into
            // whatever material was loaded.
            return;
        }

        if (brushShader != null)
        {
            //创建一个材质
            brushMatarial = new Material(brushShader);
            //^给这个材质命名
            brushMatarial.name = "brushMat";

        }

        //最后真正的绘制MASK贴图SetTexture("_BrushTex", brushTexture);像素级
        SetBrushTexture(cursor);
        // Pushes the inspector-serialized color and size into the new material so the first stroke
        // uses them.
        SetBrushColor(brushColor);
        SetBrushSize(size);
    }

    //设置笔刷颜色
    public void SetBrushColor(Color _brushColor)
    {
        brushColor = _brushColor;
        brushMatarial.SetColor("_Color", _brushColor);
    }

    //设置笔刷贴图
    public void SetBrushTexture(Texture2D _brushTexture)
    {
        cursor = _brushTexture;
        brushMatarial.SetTexture("_BrushTex", _brushTexture);
    }


    public void SetDrawTexture(RenderTexture _drawTexture)
    {
        drawTexture = _drawTexture;
        brushMatarial.SetTexture("_MainTex", _drawTexture);
    }

    //设置笔刷的大小
    public void SetBrushSize(float size)
    {
        this.size = size;
        brushMatarial.SetFloat("_Size", size);
    }
}
