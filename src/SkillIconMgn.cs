/*
 * Keeps the skill icons on the battle board in step with round data, and uses TileTool to convert
 * between tiles and world positions. Every icon is a child of effectIcons with an IconController,
 * and onScreenIcons lists the icons still in play: board icons sit on tiles, and backup icons sit
 * in a reserve row recorded as tile row 7. SetSkillIcons rebuilds everything on round 1 or after a
 * reconnect; otherwise it shifts icons one tile and adds new backup icons. UpdateSkillIcons fades
 * out icons that no longer match the round's skill list.
 */
using UnityEngine;
using System.Collections.Generic;
using MainLogic;

public class SkillIconMgn : MonoBehaviour
{
    public Transform effectIcons;
    /// <summary>
    /// Removing an icon from this list does not destroy it; only RemoveAllOnScreenIcons and
    /// RemoveAllIcons call Destroy.
    /// </summary>
    private List<GameObject> onScreenIcons = new List<GameObject>();
    /// <summary>
    /// A scratch list reused by RemoveOnScreenIcons and cleared at the start of each call.
    /// </summary>
    private List<GameObject> needRemoveList = new List<GameObject>();
	private TileTool  tileTool = new TileTool();
    
    void Start ()
    {
        GameObject child;
        // Adopts any icons already placed under effectIcons by giving each one an IconController
        // and tracking it.
        int childNum = effectIcons.childCount;
        for (int i = 0; i < childNum; i++)
        {
            child = effectIcons.GetChild(i).gameObject;
            child.AddComponent<IconController>();
            onScreenIcons.Add(child);
        }
        // When the lobby data has a master set, those adopted icons are destroyed straight away.
        if (MLFramework.Lobby.LobbyData.master != null)
        {
            RemoveAllIcons();
        }
    }

    public void MoveOneTile()
    {
     	foreach (GameObject icon in onScreenIcons)
        {
            icon.GetComponent<IconController>().MoveOneTile();
        }
        // After every icon has moved, the icons that now report NeedRemove are dropped from
        // tracking.
        RemoveOnScreenIcons();
    }

    public void RemoveOnScreenIcons()
    {
 		needRemoveList.Clear();
        // This works in two passes, because removing from a List while foreach walks it throws;
        // flagged icons are only untracked here, not destroyed.
        foreach (GameObject icon in onScreenIcons)
        {
           	if (icon.GetComponent<IconController>().NeedRemove == true)
            {
            	needRemoveList.Add(icon);
            }
        }
        foreach (GameObject instIcon in needRemoveList)
        {
        	onScreenIcons.Remove(instIcon);
        }
    }
    
    public void RemoveAllOnScreenIcons()
    {
        // Unity defers Destroy to the end of the frame, so the objects stay valid during this
        // loop, and the list is cleared afterwards.
        foreach (GameObject icon in onScreenIcons)
        {
            GameObject.Destroy(icon);
        }
        onScreenIcons.Clear();
    }
    
    public void RemoveAllIcons()
    {
        GameObject child;
        int childNum = effectIcons.childCount;
        // Because Destroy is deferred, childCount and GetChild(i) stay stable while the loop runs;
        // this destroys every child, whether tracked or not.
        for (int i = 0; i < childNum; i++)
        {
            child = effectIcons.GetChild(i).gameObject;
            GameObject.Destroy(child);
        }
        onScreenIcons.Clear();
    }

	public int GetSkillIDByTile(Vector2Int tile)
    {
        foreach (GameObject icon in onScreenIcons)
        {
            Vector2Int iconTile = icon.GetComponent<IconController>().TilePos;
            // Backup icons are skipped, so a lookup only ever finds board icons; the return value
            // -1 means no board icon sits on the tile.
            if ((tile.x == iconTile.x) && (tile.y == iconTile.y) && (icon.GetComponent<IconController>().BackupIcon == false))
            {
                return icon.GetComponent<IconController>().SkillID;
            }
        }
        return -1;
    }
    
    public void RemoveSkillIDByTile(Vector2Int tile, int skillID)
    {
        foreach (GameObject icon in onScreenIcons)
        {
            Vector2Int iconTile = icon.GetComponent<IconController>().TilePos;
            // Both the tile and the skill id must match. The break is required because Remove
            // changes the list being enumerated, and the next step of the foreach would throw.
            if ((tile.x == iconTile.x) && (tile.y == iconTile.y) && (skillID == icon.GetComponent<IconController>().SkillID))
            {
                icon.GetComponent<IconController>().FadeOut();
                onScreenIcons.Remove(icon);
                break;
            }
        }
    }
    
    public void UpdateSkillIcons(List<SkillPosInfo> RandomSkillList)
    {
        foreach (GameObject icon in onScreenIcons)
        {
            Vector2Int iconTile = icon.GetComponent<IconController>().TilePos;
            // Backup icons are never compared against the round's skill list.
            if (icon.GetComponent<IconController>().BackupIcon == true)
            {
                continue;
            }
            bool needRemove = true;
            foreach (SkillPosInfo posInfo in RandomSkillList)
            {
                // Only the first entry on the icon's tile is compared. A matching skill id keeps
                // the icon; a different id, or no entry on that tile, fades it out.
                if ((iconTile.x == posInfo.pos.X) && (iconTile.y == posInfo.pos.Y))
                {
                    if (icon.GetComponent<IconController>().SkillID == posInfo.skillID)
                    {
                        needRemove = false;
                    }
                    break;
                }
            }
            if (needRemove == true)
            {
                icon.GetComponent<IconController>().FadeOut();
                // The icon is flagged rather than removed here because onScreenIcons is being
                // enumerated; RemoveOnScreenIcons drops it after the loop.
                icon.GetComponent<IconController>().NeedRemove = true;
            }
        }
        RemoveOnScreenIcons();
    }
    public void SetSkillIcons(ROUND_DATA data, bool bReconn)
    {
       
        // The prefab is loaded on every call, before it is known whether any icon will be created.
        GameObject skillIcon = Resources.Load<GameObject>("BattleRes/animcontrol/skillIcon");
        // Round 1 or a reconnect rebuilds everything from scratch. Later rounds keep the board
        // icons, shift them one tile and only add fresh backup icons.
        if ((data.nRound == 1) || (bReconn == true))
        {
            RemoveAllOnScreenIcons();
            foreach(SkillPosInfo pos in data.RandomSkillList)
            {
                // Board entries with skill id 0 get no icon, and backup slots holding -1 are
                // skipped the same way below.
                if (pos.skillID == 0)
                {
                    continue;
                }
                GameObject instIcon = GameObject.Instantiate(skillIcon);
                // The icon sits at the tile centre, lifted 0.01 on the vertical axis; for example,
                // tile (2, 1) maps to (4.5, 0.01, 2.5).
                instIcon.transform.position = tileTool.GetTileCenterPos(pos.pos.X, pos.pos.Y) + new Vector3(0f, 0.01f, 0f);
                instIcon.transform.SetParent(effectIcons);
                instIcon.AddComponent<IconController>();
                instIcon.GetComponent<IconController>().LoadIconTexture(pos.skillID.ToString());
                instIcon.GetComponent<IconController>().SkillID = pos.skillID;
                instIcon.GetComponent<IconController>().TilePos = new Vector2Int(pos.pos.X, pos.pos.Y);
                onScreenIcons.Add(instIcon);
            }
            
            for (int i = 0; i < data.BackUpSkillList.Count; i++)
            {
                int skillID = data.BackUpSkillList[i];
                if (skillID == -1)
                {
                    continue;
                }
                GameObject instIcon = GameObject.Instantiate(skillIcon);
                // Backup slot i is shown at half scale in the reserve row. Its TilePos uses row 7,
                // one past tileYMax, so it never coincides with a board tile.
                instIcon.transform.position = tileTool.GetBackUpSkillCenterPos(i) + new Vector3(0f, 0.01f, 0f);
                instIcon.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
                instIcon.transform.SetParent(effectIcons);
                instIcon.AddComponent<IconController>();
                instIcon.GetComponent<IconController>().LoadIconTexture(skillID.ToString());
                instIcon.GetComponent<IconController>().BackupIcon = true;
                instIcon.GetComponent<IconController>().SkillID = skillID;
                instIcon.GetComponent<IconController>().TilePos = new Vector2Int(i, 7);
                onScreenIcons.Add(instIcon);
            }
        }
        else
        {
            // Existing icons move first and the new backup icons are added afterwards, so the
            // icons spawned in this call are not moved in the same call.
            MoveOneTile();
            for (int i = 0; i < data.BackUpSkillList.Count; i++)
            {
                int skillID = data.BackUpSkillList[i];
                if (skillID == -1)
                {
                    continue;
                }
                GameObject instIcon = GameObject.Instantiate(skillIcon);
                instIcon.transform.position = tileTool.GetBackUpSkillCenterPos(i) + new Vector3(0f, 0.01f, 0f);
                // The icon is spawned at zero scale rather than half scale and has FadeIn called
                // on it, whereas a rebuild shows backup icons at half scale at once.
                instIcon.transform.localScale = new Vector3(0f, 0f, 0f);
                instIcon.transform.SetParent(effectIcons);
                instIcon.AddComponent<IconController>();
                instIcon.GetComponent<IconController>().LoadIconTexture(skillID.ToString());
                instIcon.GetComponent<IconController>().BackupIcon = true;
                instIcon.GetComponent<IconController>().FadeIn();
                instIcon.GetComponent<IconController>().SkillID = skillID;
                instIcon.GetComponent<IconController>().TilePos = new Vector2Int(i, 7);
                onScreenIcons.Add(instIcon);
            }
        }
    }

    void Update ()
    {
    }
}
/// <summary>
/// Maps board tiles to world positions on the XZ plane, one unit per tile, starting from the corner
/// at (7, 0, 4). Tile x grows toward negative world x, and tile y toward negative world z. Valid
/// tiles run from 0 to 12 in x and from 0 to 6 in y, both ends included.
/// </summary>
public class TileTool
{
   	private Vector3 orignPos;
    private Vector3 xDirection;
    private Vector3 yDirection;
    public const int tileXMax = 12;
    public const int tileYMax = 6;
    public TileTool()
    {
		orignPos = new Vector3(7F, 0F, 4F);
        xDirection = new Vector3(-1F, 0, 0);
        yDirection = new Vector3(0F, 0, -1F);
    }

	public Vector3 GetOrignPos()
	{
    	return orignPos;
    }
    
	public Vector3 GetXDirection()
	{
    	return xDirection;
    }    
    
	public Vector3 GetYDirection()
	{
    	return yDirection;
    }
    
    public bool IsValidTile(int x, int y)
    {
        if ((x >= 0) && (x <= tileXMax) && (y >= 0) && (y <= tileYMax))
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Half a tile is added in each direction to reach the centre, so tile (0, 0) gives (6.5, 0,
    /// 3.5). An invalid tile returns Vector3.zero rather than throwing.
    /// </summary>
    public Vector3 GetTileCenterPos(int x, int y)
    {
        if (IsValidTile(x, y))
        {   
	        Vector3 tilePos = new Vector3();
	        tilePos = orignPos + x*xDirection + y*yDirection + 0.5F*xDirection + 0.5F*yDirection;
	        return tilePos;
        }
        return Vector3.zero;
    }
    
    /// <summary>
    /// Builds a box range tiles either side of center, clips that box to the board, then clamps
    /// tile into it. For example, center (1, 3) with range 2 gives a box from (0, 1) to (3, 5), so
    /// tile (6, 0) becomes (3, 1).
    /// </summary>
    public Vector2Int ClampTile2Range(Vector2Int center, Vector2Int tile, int range)
    {
        //限定在5X5范围内
        Vector2Int rangeMin = center;
        Vector2Int rangeMax = center;
        
        rangeMin.x -= range;
        rangeMin.y -= range;
        rangeMax.x += range;
        rangeMax.y += range; 
        rangeMin = ClampTile(rangeMin);
        rangeMax = ClampTile(rangeMax);
        
        if (tile.x < rangeMin.x)
        {
            tile.x = rangeMin.x;
        }
        if (tile.y < rangeMin.y)
        {
            tile.y = rangeMin.y;
        }
        if (tile.x > rangeMax.x)
        {
            tile.x = rangeMax.x;
        }
        if (tile.y > rangeMax.y)
        {
            tile.y = rangeMax.y;
        }
        return tile;
    }
    public Vector3 GetBackUpSkillCenterPos(int x)
    {
        // The reserve row sits 0.75 units past the centre of the last board row.
        Vector3 pos = GetTileCenterPos(x, tileYMax);
        // For x = 0, the centre (6.5, 0, -2.5) becomes (6.5, 0, -3.25).
        pos += yDirection * 0.75f;
        return pos;
    }
    
	/// <summary>
	/// Inverts the axes: 7 - x and 4 - z give the tile coordinates, and the int cast truncates
	/// toward zero. World (4.5, 0, 2.5) gives tile (2, 1). A point just past the corner, such as x
	/// = 7.4, truncates -0.4 to 0, and anything further out is clamped.
	/// </summary>
	public Vector2Int GetTileBy3D(Vector3 pos)
	{
		Vector2Int curTile = new Vector2Int();
		float deltaX = pos.x - orignPos.x;
		float deltaZ = pos.z - orignPos.z;
		curTile.x = ClampTileX((int)(deltaX / xDirection.x));
		curTile.y = ClampTileY((int)(deltaZ / yDirection.z));
		return curTile;
	}
	/// <summary>
	/// Random.Range with ints excludes its maximum, so each axis moves by -2 to 2 inclusive before
	/// being clamped. A tile at (0, 0) can therefore only land in the corner from (0, 0) to (2, 2).
	/// </summary>
	public Vector2Int GetRandTile(Vector2Int curTile)
	{
	
	    Vector2Int randTile = new Vector2Int();
        randTile.x = ClampTileX(curTile.x + Random.Range(-2, 2 + 1) );
        randTile.y = ClampTileY(curTile.y + Random.Range(-2, 2 + 1));
	    return randTile;
	}
	
	/// <summary>
	/// Returns a point on the edge of tile (x, y). Index 0 gives the edge toward lower x, 1 toward
	/// higher x, 2 toward higher y and 3 toward lower y. Index 4 gives the corner toward lower x
	/// and lower y, 5 the corner toward higher x and lower y, and any other index the centre.
	/// </summary>
	public Vector3 GetTileCollidePos(int x, int y, int index)
	{
	    Vector3 collidedPos = GetTileCenterPos(x, y);
	    if(index == 0)
	    {
	        collidedPos -= xDirection * 0.5f;
	    }
		else if(index == 1)
		{
		    collidedPos += xDirection * 0.5f;
		}
		else if(index == 2)
		{
		    collidedPos += yDirection * 0.5f;
		}
	    else if(index == 3)
		{
		    collidedPos -= yDirection * 0.5f;
		}
		else if(index == 4)
		{
		    collidedPos = collidedPos - yDirection * 0.5f - xDirection * 0.5f;
		}
		else if(index == 5)
		{
		    collidedPos = collidedPos - yDirection * 0.5f + xDirection * 0.5f;
		}
	    return collidedPos;
	}
	
	//获得3X3的磁铁游戏的左下角的tile, 暂时适用3x3
	public Vector2Int GetTileLeftDownBy3D(Vector3 pos, int tileWidth)
	{
        // Shifts the point toward lower tile indices. Width 3 moves it one whole tile; width 2
        // moves it one tile and then half a tile back, which is half a tile in net. This finds the
        // corner cell of a block centred on pos.
        int delta = tileWidth / 2;
        pos -= delta * xDirection;
        pos -= delta * yDirection;
        if ((tileWidth % 2) == 0)
                {
            pos += 0.5f * xDirection;
            pos += 0.5f * yDirection;     
        }
		return GetTileBy3D(pos);
	}
	
	public Vector3 GetTileLeftCenterBy3D(Vector3 pos, int tileWidth)
	{
	    Vector2Int leftDown = new Vector2Int();
	   	leftDown = GetTileLeftDownBy3D(pos, tileWidth);
	   	// The clamp uses width - 1 so that the whole block stays on the board, not just its corner
	   	// tile.
	   	leftDown = ClampTileLeftDown(leftDown, tileWidth - 1);
	    return GetTileLeftCenterByLeftDown(leftDown, tileWidth);
	}
	
	//注意tileWidth的奇偶性
	public Vector3 GetTileLeftCenterByLeftDown(Vector2Int leftDownTile, int tileWidth)
	{
	    // Walks from the corner tile's centre to the block centre. Width 3 at corner (0, 0) gives
	    // (5.5, 0, 2.5), the centre of tile (1, 1); width 2 gives (6, 0, 3), the point where tiles
	    // (0, 0) to (1, 1) meet.
	    Vector3 vTileCentre = GetTileCenterPos(leftDownTile.x, leftDownTile.y);
        int delta = tileWidth / 2;
        vTileCentre += xDirection * delta;
        vTileCentre += yDirection * delta;
        if ((tileWidth % 2) == 0)
        {
            vTileCentre -= 0.5f * xDirection;
            vTileCentre -= 0.5f * yDirection;
        }
        return vTileCentre;
	 }
	
	//修正tile位置，作用是如果是3X3的大小，那么返回的左下角的tile需要包含右下角和右上角不超出屏幕
	public Vector2Int ClampTileLeftDown(Vector2Int tile, int deltaWidth)
	{
		// For example, with deltaWidth 2, tile (11, 5) becomes (10, 4), so the block's far tiles
		// end at 12 and 6.
		if (tile.x < 0)
		{
			tile.x = 0;
		}
		if (tile.y < 0)
		{
			tile.y = 0;
		}
		if (tile.x + deltaWidth > tileXMax)
		{
			tile.x = tileXMax - deltaWidth;
		}
		if (tile.y + deltaWidth > tileYMax)
		{
			tile.y = tileYMax - deltaWidth;
		}
		return tile;
	}
	

	public Vector2Int ClampTile(Vector2Int tile)
	{
	    tile.x = ClampTileX(tile.x);
	    tile.y = ClampTileY(tile.y);
	    return tile;
	}
	/// <summary>
	/// Clamps x to the range 0 to 12 inclusive; ClampTileY does the same for y with the range 0 to
	/// 6.
	/// </summary>
	public int ClampTileX(int x)
	{
	    if (x < 0)
		{
			return 0;
		}
		else if (x > tileXMax)
		{
			return tileXMax;
		}
		return x;
	}
	
	public int ClampTileY(int y)
	{
	    if (y < 0)
		{
			return 0;
		}
		else if (y > tileYMax)
		{
			return tileYMax;
		}
		return y;
	}
}
