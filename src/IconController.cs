/*
 * Controls a spell icon that steps down a grid of tiles. Each MoveOneTile call lowers the row,
 * then either tweens the icon's z toward that tile's center from TileTool, or, once the row drops
 * below 0, shrinks and destroys it and sets NeedRemove. An icon flagged as BackupIcon is also
 * scaled to 0.7 on its next move. LoadIconTexture puts one texture on every child material.
 */
using UnityEngine;
using DG.Tweening;

public class IconController : MonoBehaviour
{
	/// <summary>
	/// Cleared by the first MoveOneTile that moves the icon and applies the 0.7 scale.
	/// </summary>
	bool backupIcon = false;
	private bool needRemove = false;
	TileTool tileTool = new TileTool();

	int skillID = -1;
	Vector2Int tilePos = Vector2Int.zero;
	float scale = 0.7f;

    public bool BackupIcon
    {
        get
        {
            return backupIcon;
        }

        set
        {
            backupIcon = value;
        }
    }

    public bool NeedRemove
    {
        get
        {
            return needRemove;
        }

        set
        {
            needRemove = value;
        }
    }

    public int SkillID
    {
        get
        {
            return skillID;
        }

        set
        {
            skillID = value;
        }
    }

    public Vector2Int TilePos
    {
        get
        {
            return tilePos;
        }

        set
        {
            tilePos = value;
        }
    }

    // Use this for initialization
    void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	public void MoveOneTile()
	{
		// Example: y 0 becomes -1, so the icon fades out instead of moving.
		tilePos.y -- ;
		if(tilePos.y < 0)
		{
			FadeOut();
			needRemove = true;
		}
		else
		{
			Vector3 targetPos = tileTool.GetTileCenterPos(tilePos.x, tilePos.y) ;
			if(backupIcon)
			{
				// Only z is tweened; targetPos's x and y are not applied.
				transform.DOMoveZ(targetPos.z, 0.5f);
				transform.DOScale(scale, 0.5f);

				backupIcon = false ;
			}
			else
			{
				transform.DOMoveZ(targetPos.z, 0.5f);
			}
		}
	}

	public void FadeIn()
	{
		transform.DOScale(0.5f, 0.2f) ;
	}

	public void FadeOut()
	{
		// The object is destroyed only after the 0.2-second shrink completes, so it stays in the
		// scene until then.
		transform.DOScale(0.0f, 0.2f).OnComplete(delegate()
		{
			Destroy(transform.gameObject) ;
		});
	}

	public void LoadIconTexture(string iconStr)
	{
		var tex = (Texture)Resources.Load("pictures/SpellIcon/" + iconStr) ;
		Renderer[] rsList = transform.GetComponentsInChildren<Renderer>();
		foreach(var curRenderer in rsList)
		{
			foreach(var curMaterial in curRenderer.materials)
			{
				curMaterial.mainTexture = tex ;
			}
		}
	}
}
