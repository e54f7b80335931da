/*
 * Paints onto a RenderTexture using the mouse. Each frame the button is held, a ray from the mouse
 * is cast against colliders on the "Player" layer, and the hit's first or second UV set is passed
 * to the brush material, which is blitted over the texture. Start creates the texture first. It
 * then initializes the brush and binds the texture as the brush's _MainTex and as the target
 * material's _DrawTex. Last, it fills the texture with the hair color. Pressing P writes the
 * texture as a PNG under persistentDataPath.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System;

public class Painter : MonoBehaviour {
    // 画笔
    [SerializeField]
	private Brush brush;

    // 射线摄像机
    [SerializeField]
    private Camera rayCamera;

    [SerializeField]
    private Vector2 drawTexture_Size;

    [SerializeField]
    private RenderTextureFormat drawTextureFormat;

    public Transform targetDraw;

    //贴图涂画板
    [HideInInspector]
    public RenderTexture drawTexture;
    //目标安排的材质
    [HideInInspector]
    public Material targetDrawMaterial;

    //以下用做演示
    //头发颜色
    [Header("头发颜色")]
    public Color HairInitColor = Color.white;
    [Tooltip("TestPropertiy")]
    [SerializeField]
    private GameObject testobjs;

    [SerializeField]
    private Material InitColorMat;

    //是否使用内置方式来绘制图片
    public bool isDrawByPainterSelf;

    //主动显示预查看的对象
    [SerializeField]
    private bool showTestObject = true;

    void Start () {
		// Raycasts fall back to the main camera when none is assigned in the inspector.
		if (rayCamera == null) {
			rayCamera = Camera.main;
		}

        //除非需要更改大小，否则进来先创造贴图
        if (drawTexture == null)
        {
            // The texture must exist before the brush and target materials are bound below, or
            // they would receive a null texture.
            this.CreateDrawTexture(null);
        }

		// DefaultInit creates brushMatarial, so it has to run before SetDrawTexture, which writes
		// into that material.
		brush.DefaultInit ();

		brush.SetDrawTexture (drawTexture);

        //这里可以不用添加 ，因为我在预制体当中已经添加啦，可以通过这个方法手动的添加这个预制体
        //体现为给MASK安排这个涂画的贴图：：target.material.setTexture("_DrawTex",circle)
        if (targetDraw != null)
        {
            this.SetDrawTarget(targetDraw);
        }

        //查看时主动显示测试物体
        if (showTestObject)
        {
            // Reading Renderer.material gives each renderer its own material instance, so only
            // these preview objects show the draw texture as their main texture.
            Renderer[] matRenderer = testobjs.GetComponentsInChildren<Renderer>();
            foreach (var item in matRenderer)
            {
                //通过图片绘制
                item.material.mainTexture = drawTexture;
            }
        }

        //初始化设置头发颜色
        SetHairColor(HairInitColor);
    }

    //显示绘图
    public void SetDrawTarget(Transform _target) {
        targetDraw = _target;//同样这里可以忽略，我在预制体当中已经添加
        Renderer rend = targetDraw.GetComponent<Renderer>();

        // A target without a Renderer is stored but not bound, and targetDrawMaterial keeps its
        // previous value; ChangeStyle does nothing while it is null.
        if (rend == null)
        {
            return;
        }
        
        targetDrawMaterial = rend.material;
        targetDrawMaterial.SetTexture("_DrawTex", drawTexture);
    }

    private void Update()
    {
        //鼠标点击时，如果点击到物体，就直接进行绘制操作
        if (isDrawByPainterSelf)
        {
            // GetMouseButton stays true every frame the button is held, so dragging paints a
            // stroke made of one stamp per frame.
            if (Input.GetMouseButton(0))
            {
                this.DrawPixelBySelf();
            }
        }

        //保存贴图
        if (Input.GetKeyDown(KeyCode.P))
        {
            this.SaveDrawTexture();
        }
    }

    public void CreateDrawTexture(Action callback)
    {
        //创造一个贴图
        ReleseDrawTexture();

        // The texture comes from Unity's temporary pool with a 24-bit depth buffer; the float size
        // is truncated, so 512.9 becomes 512.
        drawTexture = RenderTexture.GetTemporary((int)drawTexture_Size.x, (int)drawTexture_Size.y, 24, drawTextureFormat);
        //命名
        drawTexture.name = "drawTexture";
        //赋值一些属性啊，之类的
        drawTexture.filterMode = FilterMode.Bilinear;
        // Clamp keeps UVs at the edges from sampling the opposite side of the texture.
        drawTexture.wrapMode = TextureWrapMode.Clamp;
        //sRGB 表示gamma 空间
        Debug.Log(drawTexture.sRGB);

        //创建啊
        drawTexture.Create();
    }

    //清理哪些不需要的贴图
    public void ReleseDrawTexture()
    {
        // The field still points at the pooled texture afterwards; CreateDrawTexture overwrites it
        // on the next line.
        if (drawTexture != null)
        {
            //清理贴图
            RenderTexture.ReleaseTemporary(drawTexture);
        }
    }


    //通过射线，来绘制位置
    private void DrawPixelBySelf() {
        Ray ray = rayCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        //PC端的实用方式：进行射线检测，如果射线点和物体进行碰撞，就可以直接使用贴图对象进行绘制
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("Player")))
        {
            //这里注意一定要开启模型的 read / write 以及 material / texture 设置为全立体化可读！
            if (brush.brushUV == Brush.BrushUvType.UV1)
            {
                SetPixel(drawTexture, hit.textureCoord, brush);
            }
            else
            {
                SetPixel(drawTexture, hit.textureCoord2, brush);//提供了两套uv，如果uv1不行，就使用uv2
            }

        }
    }

    //获取UV在贴图中的uv信息后，就可以在某一个位置绘制了
    public void DrawPixel(bool isRaycast , RaycastHit hit)
    {
        // Lets outside raycast code paint through the same path; with isRaycast false nothing is
        // drawn.
        if (isRaycast)
        {
            if (brush.brushUV == Brush.BrushUvType.UV1)
            {
                SetPixel(drawTexture, hit.textureCoord, brush);
            }
            else
            {
                SetPixel(drawTexture, hit.textureCoord2, brush);
            }
        }
    }

    //选择不同的shader
    public void ChangeStyle(string shaderName)
    {
        if (targetDrawMaterial == null)
        {
            return;
        }
        // The shader is looked up under Resources/Shader/ by name, for example "Shader/Toon" for
        // "Toon".
        Shader shader = Resources.Load<Shader>("Shader/" + shaderName);
        //改变物体的shader
        targetDrawMaterial.shader = shader;
    }

    //根据uv来进行绘制
    private void SetPixel(RenderTexture _texture , Vector2 _uv , Brush _brush)
    {
        // Without a brush material there is nothing to blit with, so the stamp is skipped.
        if (brush == null || brush.brushMatarial == null)
        {
            return;
        }

        //提供射线点的uv坐标和画笔画出的颜色
        _brush.brushMatarial.SetVector("_UV", _uv);

        //然后通过画笔着色器 ： brushMatarial的_MainTex贴图的_UV位置上 ，画上_MainTex贴图
        //贴图原理：主要就是通过单个像素的拷贝，然后重新绘制到其他像素位置实现的，一张贴图就是由上亿像素堆积的
        RenderTexture temp = RenderTexture.GetTemporary(_texture.descriptor);
        // The current contents are copied to temp so the brush pass reads the old image from temp
        // while writing into _texture.
        Graphics.Blit(_texture, temp);
        // Blit binds temp as the material's _MainTex; the shader combines it with _UV, _BrushTex,
        // _Color and _Size to stamp the brush.
        Graphics.Blit(temp, _texture, _brush.brushMatarial);
        // _MainTex is pointed back at the persistent draw texture, because the Blit above left it
        // bound to temp, which is released next.
        _brush.brushMatarial.SetTexture("_MainTex", _texture);
        RenderTexture.ReleaseTemporary(temp);
    }

    //保存贴图
    public void SaveDrawTexture()
    {
        if (drawTexture != null)
        {
            // A fixed name, so each P press replaces the previous draw.png.
            SaveRenderTextureToPNG("draw.png" ,drawTexture);
        }
    }

    public void SaveDrawTexture(string name)
    {
        if (drawTexture != null)
        {
            SaveRenderTextureToPNG(name, drawTexture);
        }
    }

    //设置画笔颜色
    public void SetBrushColor(Color c) {
		brush.SetBrushColor (c);
	}

    public void SetBrushSize(float size)
    {
        brush.SetBrushSize(size);
    }

    //设置头发颜色
    public void SetHairColor(Color c,bool isthird = false) 
    {
        this.HairInitColor = c;
        //把颜色写进材质:_Color
        InitColorMat.SetColor("_Color", c);

        //用于SSS的材质
        if (isthird)
        {
            // With isthird set, the whole texture is covered with the color through ClearTexture
            // instead of the InitColorMat pass.
            this.ClearTexture(drawTexture, c);
        }
        else
        {
            //PC版用：MASK参数1 = MASK ：（_Color,_MainTex = _Color)
            Graphics.Blit(drawTexture, drawTexture, InitColorMat); 
        }
    }

    //读取贴图像素
    private void SaveRenderTextureToPNG(string textureName, RenderTexture renderTexture)
    {
        //创建一个贴图
        Texture2D texture = new Texture2D(renderTexture.width, renderTexture.height);

        //绑定这个贴图到活动的贴图
        RenderTexture.active = renderTexture;
        //从 RenderTexture 读取像素
        texture.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
        // ReadPixels copies from RenderTexture.active into CPU memory; Apply uploads it before
        // encoding. The active render texture is left set to renderTexture afterwards.
        texture.Apply();
        File.WriteAllBytes(Application.persistentDataPath + "/" + textureName, texture.EncodeToPNG());
    }

    /// <summary>
    /// 用指定颜色覆盖贴图
    /// </summary>
    /// <param name="rtt">要覆盖的贴图</param>
    /// <param name="color">覆盖颜色</param>
    public void ClearTexture(RenderTexture rtt, Color color)
    {
        // The previous active target is saved so it can be restored once drawing is done.
        RenderTexture oldrt = RenderTexture.active;
        RenderTexture.active = rtt;
        GL.PushMatrix();
        // Sets up a pixel-space projection across the whole texture, with bottom set to its height
        // and top to 0, so y grows downward.
        GL.LoadPixelMatrix(0, rtt.width, rtt.height, 0);
        // A new material with the CoverDest shader is created on each call and tinted with the
        // fill color.
        Material _mat = new Material(Shader.Find("LBShader/CoverDest"));
        _mat.color = color;
        Debug.Log(rtt == null);
        Debug.Log(Resources.Load<Texture>("Entities/Character/Texture/Clean") == null);
        // Draws one quad covering the full texture with the loaded texture through the tinted
        // material.
        Graphics.DrawTexture(new Rect(0, 0, rtt.width, rtt.height), Resources.Load<Texture>("Entities/Characters/Texture/Clean"), _mat);

        GL.PopMatrix();
        RenderTexture.active = oldrt;
    }
}
