using UnityEngine;
using UnityEngine.Rendering;

[RequireComponent(typeof(MeshCollider))]
public class WCanvas : MonoBehaviour {
	public int TextureWith = 256;
	public int TextureHeigth = 256;
	public Texture PaintBrush;

	// Render Texture
	protected RenderTexture mRenderTexture;
	protected Texture mNoneTexture;
	protected Material mPaintMat;

	// Tile Size 检测位置
	public int FillTileSpace = 50;
	protected int mFillNumU;
	protected int mFillNumV;
	protected bool[] mFillSign;
	protected int mCurFillCount = 0;
	public float FillRate = 1.0f;

	// Main Material
	protected Material mCanvasMaterial;
	public Material CanvasMaterial { get { return mCanvasMaterial; } }

	// 绘画笔刷Shader
	public string PaintShader = "LBShader/Draw Texture";

	// 清空颜色
	public Color ClearColor = new Color(0,0,0,0);
	protected Vector2 mTileLocationSize = new Vector2(0, 0);

	/// <summary>
	/// Runs before Start. The render texture must exist before InitCanvasMaterial so that _DrawTex
	/// is bound to it. The grid size comes from TextureWith, TextureHeigth and FillTileSpace here
	/// and is not rebuilt if they change later.
	/// </summary>
	void Awake() {
		mNoneTexture = Resources.Load<Texture>("Canvas/none_texture");
		// 没有设置笔刷则读默认笔刷图片
		if (PaintBrush == null) {
			PaintBrush = Resources.Load<Texture>("Canvas/Brush");
		}
		// 没有设置笔刷材质则创建一个默认的
		if (mPaintMat == null) {
			mPaintMat = new Material(Shader.Find(PaintShader));
		}
		mRenderTexture = new RenderTexture(TextureWith, TextureHeigth, 16, RenderTextureFormat.ARGB32);
		mRenderTexture.Create ();
		InitFilledSign();

		if (mCanvasMaterial == null) {
			InitCanvasMaterial();
		}
	}

	/// <summary>
	/// Looks up the material again in case no Renderer was found in Awake, then clears so drawing
	/// starts from ClearColor.
	/// </summary>
	void Start() {
		if (mCanvasMaterial == null) {
			InitCanvasMaterial();
		}
		Clear();
	}

	/// <summary>
	/// Release frees the GPU memory, and Destroy then frees the object itself.
	/// </summary>
	void OnDestroy() {
		mRenderTexture.Release();
		GameObject.Destroy(mRenderTexture);
		mNoneTexture = null;
		mRenderTexture = null;
	}

	// 初始化填充标志
	protected void InitFilledSign() {
		// Integer division drops partial tiles. For example, 256/50 gives 5 tiles per side, 25 in
		// total, each 0.2 of the UV range.
		mFillNumU = TextureWith/FillTileSpace;
		mFillNumV = TextureHeigth/FillTileSpace;
		mFillSign = new bool[mFillNumU*mFillNumV];
		for (int i=0, len=mFillSign.Length; i<len; i++) {
			mFillSign[i] = false;
		}
		mTileLocationSize = new Vector2(1.0f/mFillNumU, 1.0f/mFillNumV);
	}

	// 初始化画布材质
	protected void InitCanvasMaterial() {
		// 获取物体Renderer组件
		Renderer gRenderer = this.gameObject.GetComponent<Renderer>();
		if (gRenderer != null) {
			// Renderer.material gives this renderer its own copy of the material, so the draw
			// texture set here does not reach other objects that share the original.
			mCanvasMaterial = gRenderer.material;
			mCanvasMaterial.SetTexture("_DrawTex", mRenderTexture);
		}
	}

	// 清空绘画RenderTexture
	protected void ClearRenderTexture(RenderTexture rtt, Color color) {
		Material rmat = new Material(Shader.Find("LBShader/CoverDest"));
		rmat.color = color;
		Graphics.Blit(mNoneTexture, rtt, rmat);
		GameObject.Destroy(rmat);
	}

	// 在RenderTexutre上进行绘制
	protected void RenderToTexture(RenderTexture dest, Texture src, Vector2 posInPixel, Color color, Vector2 scale) {
		Vector2 drawSizeInPixel;
		drawSizeInPixel.x = scale.x * src.width;
		drawSizeInPixel.y = scale.y * src.height;

		// RenderTexture.active is global state. It is saved here and restored at the end so other
		// rendering is unaffected.
		RenderTexture oriTarget = RenderTexture.active;
		mPaintMat.color = color;
		RenderTexture.active = dest;

		GL.PushMatrix ();
		GL.LoadPixelMatrix (0, dest.width, dest.height, 0.0f);  //左上角是（0,0）
		// The brush is centred on the point. A 64-pixel brush at scale 0.5 covers 32 pixels,
		// starting 16 pixels left of and above the point.
		Graphics.DrawTexture(
			new Rect(
				posInPixel.x - (drawSizeInPixel.x/2),
				posInPixel.y - (drawSizeInPixel.y/2),
				drawSizeInPixel.x, drawSizeInPixel.y),
			src, mPaintMat);
		GL.PopMatrix ();

		// 重设回原先的RenderTextrue
		RenderTexture.active = oriTarget;
	}

	/// <summary>
	/// 设置绘画笔刷Shader
	/// </summary>
	/// <param name="name">Name.</param>
	public void SetPaintBrushShader(string name) {
		mPaintMat = new Material(Shader.Find(name));
	}

	/// <summary>
	/// 绘制一个点
	/// </summary>
	/// <returns><c>true</c>, if point was drawed, <c>false</c> otherwise.</returns>
	/// <param name="worldPos">World position.</param>
	/// <param name="color">Color.</param>
	/// <param name="scale">Scale.</param>
	public bool DrawPoint (Vector3 worldPos, Color color, Vector2 scale)
	{
		// 构建一条直线射线
		Ray ray = new Ray (Camera.main.transform.position, (worldPos - Camera.main.transform.position).normalized);
		return DrawPoint (ray, color, scale);
	}

	/// <summary>
	/// 绘制一个点
	/// </summary>
	/// <returns><c>true</c>, if point was drawed, <c>false</c> otherwise.</returns>
	/// <param name="ray">射线.</param>
	/// <param name="color">Color.</param>
	/// <param name="scale">Scale.</param>
	public bool DrawPoint (Ray ray, Color color, Vector2 scale)
	{
		bool isHit = false;

		// 检测射线与画布的碰撞
		RaycastHit [] hits = Physics.RaycastAll (ray);
		for (int i=0; i<hits.Length; i++) {
			MeshCollider mc = hits [i].collider as MeshCollider;
			// 如果射中的是自己则处理
			if (mc != null && mc.gameObject == this.gameObject && !mc.convex) {
				isHit = true;
				// 绘画笔点的UV
				Vector2 textureCoord = hits [i].textureCoord;

				// UV v runs bottom to top, while the pixel matrix has its origin at the top left,
				// so v is flipped. For example, v 0.25 on a 256-high texture lands at pixel row
				// 192.
				RenderToTexture (mRenderTexture, PaintBrush, new Vector2 (textureCoord.x * TextureWith, (1-textureCoord.y) * TextureHeigth), color, scale);

				// 更新已绘制区域
				int curXPosTile = (int)(textureCoord.x / mTileLocationSize.x);
				int curYPosTile = (int)(textureCoord.y / mTileLocationSize.y);
				int curTileIndex = curYPosTile * mFillNumU + curXPosTile;
				// Each tile is counted only once, so the rate never goes above 1.
				if (!mFillSign [curTileIndex]) {
					mFillSign [curTileIndex] = true;
					mCurFillCount++;
				}

				Debug.DrawLine (ray.origin, hits [i].point, Color.red, 1.0f);
			}
		}

		return isHit;
	}

	/// <summary>
	/// Determines whether this instance is finish draw.
	/// </summary>
	/// <returns><c>true</c> if this instance is finish draw; otherwise, <c>false</c>.</returns>
	public bool IsFinishDraw() {
		Debug.Log ("Draw Rate:" + ((float)mCurFillCount/mFillSign.Length));
		// With FillRate 1.0, every tile must have been hit at least once.
		return (float)mCurFillCount/(float)mFillSign.Length >= FillRate;
	}

	/// <summary>
	/// Determines whether this instance is finish draw the specified passingRate.
	/// </summary>
	/// <returns><c>true</c> if this instance is finish draw the specified passingRate; otherwise, <c>false</c>.</returns>
	/// <param name="passingRate">Passing rate.</param>
	public bool IsFinishDraw(float passingRate) {
		Debug.Log ("Draw Rate:" + ((float)mCurFillCount/mFillSign.Length));
		return (float)mCurFillCount/(float)mFillSign.Length >= passingRate;
	}

	/// <summary>
	/// Gets the draw rate.
	/// </summary>
	/// <returns>The draw rate.</returns>
	public float GetDrawRate() {
		return (float)mCurFillCount/(float)mFillSign.Length;
	}

	/// <summary>
	/// Resets both the pixels and the coverage count. ClearDrawRender wipes only the pixels and
	/// keeps the count.
	/// </summary>
	public void Clear() {
		if (mRenderTexture) {
			ClearRenderTexture(mRenderTexture, ClearColor);
		}
		if (mFillSign != null) {
			for (int i=0, len=mFillSign.Length; i<len; i++) {
				mFillSign[i] = false;
			}
		}
		mCurFillCount = 0;
	}

	/// <summary>
	/// Clears the draw render.
	/// </summary>
	public void ClearDrawRender() {
		if (mRenderTexture) {
			ClearRenderTexture(mRenderTexture, ClearColor);
		}
	}

	/// <summary>
	/// Clears the draw render.
	/// </summary>
	/// <param name="ClearColor">Clear color.</param>
	public void ClearDrawRender(Color ClearColor) {
		if (mRenderTexture) {
			ClearRenderTexture(mRenderTexture, ClearColor);
		}
	}

	public void SetTargetTexture(string path) {
		if (mCanvasMaterial != null) {
			mCanvasMaterial.SetTexture("_TargetTex", Resources.Load<Texture>(path));
		}
	}

	public void SetTargetTexture(Texture texture) {
		if (mCanvasMaterial != null) {
			mCanvasMaterial.SetTexture("_TargetTex", texture);
		}
	}

	public void SetMainTexture(string path) {
		if (mCanvasMaterial != null) {
			mCanvasMaterial.SetTexture("_MainTex", Resources.Load<Texture>(path));
		}
	}

	public void SetMainTexture(Texture texture) {
		if (mCanvasMaterial != null) {
			mCanvasMaterial.SetTexture("_MainTex", texture);
		}
	}

	/// <summary>
	/// 保存结果到贴图
	/// </summary>
	/// <param name="savedTexture">Saved texture.</param>
	public void SaveResultToTexture(ref Texture2D savedTexture) {
		// The save shader is found by name, so a canvas shader "X" needs a shader named "XSave" to
		// exist.
		string saveMatName = mCanvasMaterial.shader.name + "Save";
		Material saveMat = new Material(Shader.Find(saveMatName));
		saveMat.SetTexture ("_MainTex", mCanvasMaterial.GetTexture ("_MainTex"));
		saveMat.SetTexture ("_TargetTex", mCanvasMaterial.GetTexture ("_TargetTex"));
		saveMat.SetTexture ("_DrawTex", mCanvasMaterial.GetTexture ("_DrawTex"));

		Texture mainTex = mCanvasMaterial.GetTexture("_MainTex");
		// The output is sized to the main texture, not to the drawing texture.
		RenderTexture rt = new RenderTexture(mainTex.width, mainTex.height, 0, RenderTextureFormat.ARGB32);
		rt.Create ();
		ClearRenderTexture (rt, new Color(0, 0, 0, 0));

		Graphics.Blit (mainTex, rt, saveMat);
		Texture2D t2d = savedTexture;
		// Blit leaves rt as the active target, which is what ReadPixels reads from. savedTexture
		// must be at least as large as mainTex.
		t2d.ReadPixels (new Rect (0, 0, rt.width, rt.height), 0, 0);
		t2d.anisoLevel = 5;
		t2d.Apply ();

		rt.Release ();
		GameObject.Destroy (rt);
		GameObject.Destroy (saveMat);
	}

	/// <summary>
	/// 保存效果到贴图，支持自定义保存材质
	/// </summary>
	/// <param name="savedTexture">Saved texture.</param>
	/// <param name="readySaveMaterial">Ready save material.</param>
	public void SaveResultToTexture(ref Texture2D savedTexture, Material readySaveMaterial) {
		Texture mainTex = mCanvasMaterial.GetTexture("_MainTex");
		RenderTexture rt = new RenderTexture(mainTex.width, mainTex.height, 0, RenderTextureFormat.ARGB32);
		rt.Create ();
		ClearRenderTexture (rt, new Color(0, 0, 0, 0));

		Graphics.Blit (mainTex, rt, readySaveMaterial);
		Texture2D t2d = savedTexture;
		t2d.ReadPixels (new Rect (0, 0, rt.width, rt.height), 0, 0);
		t2d.anisoLevel = 5;
		t2d.Apply ();

		rt.Release ();
		GameObject.Destroy (rt);
	}
}
