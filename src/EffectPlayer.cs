/*
 * Spawns particle and projectile effects from parallel prefab tables, where effects, scales,
 * delays, counts and vertical offsets share one index and the ID tables turn skill, buff, damage,
 * prepare and zone IDs into that index. PlayMultiEffect reads the effect's count as a pattern
 * code, then calls the index-based PlayEffect one or more times. PlayEffect either launches a
 * Rigidbody prefab toward the end point or places a stationary effect there. Particle effects get
 * CFX_AutoStopLoopedEffect (looping systems only) and CFX_AutoDestructShuriken attached. A
 * separate hole effect builds three walls and three lightning objects sized from a width and keeps
 * them in three-slot arrays so the Change methods can resize them later.
 */
using DG.Tweening;
using PolygonArsenal;
using UnityEngine;

public class EffectPlayer : MonoBehaviour
{
    /// <summary>
    /// Effect prefabs; the index-based methods read effectScales, effectCounts and effectOffset
    /// with the same index after checking only this array's length, so those arrays must be at
    /// least as long.
    /// </summary>
    public GameObject[] effects;
    /// <summary>
    /// skillIDs and buffIDs are searched for a matching ID; damageIDs, prepareIDs and zoneIDs are
    /// read with the ID as position and return the stored value.
    /// </summary>
    public int[] skillIDs;
    public int[] buffIDs;
    public int[] damageIDs;
    public int[] prepareIDs;
    public int[] zoneIDs;
    public float[] effectDelays;
    public float[] effectScales;
    /// <summary>
    /// Pattern code per effect: 2 to 5 drop a grid, 10 fires four ways, 20 fires along one axis, 12
    /// to 15 fire four crossing shots, 200 rises after placement; any other value plays one effect.
    /// </summary>
    public int[] effectCounts;
    /// <summary>
    /// Height added to start and end points; a stationary effect uses it as its absolute height.
    /// </summary>
    public float[] effectOffset;

    public GameObject dustEffect;
    public GameObject collideEffect;
    public GameObject lightBallEffect;
    public GameObject holeWall;
    public GameObject holeEffect;
    public GameObject winEffect;
    public GameObject soulBloodEffect;

    TileTool tileTool = new TileTool();


    /// <summary>
    /// Force magnitude for projectiles, multiplied by the caller's speedScale.
    /// </summary>
    public float speed = 500;

    /// <summary>
    /// Fixed slots for the three hole pieces; each Play call overwrites them and the Change calls
    /// act on whatever was stored last.
    /// </summary>
    GameObject[] lightBallEffects = new GameObject[3];
    GameObject[] holeWalls = new GameObject[3];
    /// <summary>
    /// Duration in seconds of the wall move and scale tweens.
    /// </summary>
    float holeEffectAnimTime = 2.0f;
    void Start()
    {

    }

    void Update()
    {
    }

    public int GetEffectCount()
    {
        return effects.Length;
    }

    /// <summary>
    /// Linear search that returns the first matching position, so duplicate IDs resolve to the
    /// earliest entry, and returns -1 when none match.
    /// </summary>
    public int GetIndexBySkillID(int id)
    {
        for (int i = 0; i < skillIDs.Length; ++i)
        {
            if(id == skillIDs[i])
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// No bounds check; an index outside effectCounts throws.
    /// </summary>
    public int GetEffectCountByIndex(int index)
    {
        return effectCounts[index];
    }
    public int GetIndexByBuffID(int id)
    {
        for (int i = 0; i < buffIDs.Length; ++i)
        {
            if (id == buffIDs[i])
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Unlike the skill and buff lookups, this reads the table at the ID's position instead of
    /// searching, so an out-of-range ID throws.
    /// </summary>
    public int GetIndexByDamageID(int id)
    {
        return damageIDs[id];
    }

    /// <summary>
    /// Same direct lookup as GetIndexByDamageID.
    /// </summary>
    public int GetIndexByPrepareID(int id)
    {
        return prepareIDs[id];
    }

    /// <summary>
    /// Same direct lookup as GetIndexByDamageID.
    /// </summary>
    public int GetIndexByZoneID(int id)
    {
        return zoneIDs[id];
    }

    public void PlayDustEffect(Vector3 startPos)
    {
        PlayEffect(dustEffect, startPos);
    }

    public void PlayHoleEffect(Vector3 startPos)
    {
        PlayEffect(holeEffect, startPos);
    }

    /// <summary>
    /// Points the particles from start toward end by setting the force to twice the horizontal
    /// offset; for example, start (0,0,0) and end (3,0,-1) give force x 6, y 0, z -2. The prefab
    /// needs a child named "particle master".
    /// </summary>
    public void PlaySoulBloodEffect(Vector3 startPos, Vector3 endPos)
    {
        var effect = PlayEffect(soulBloodEffect, startPos);
        ParticleSystem sys = effect.transform.Find("particle master").GetComponent<ParticleSystem>();
        // Particle module structs write through to the live system, so assigning to this copy
        // changes the effect.
        var forces = sys.forceOverLifetime;
        forces.x = (endPos.x - startPos.x) * 2;
        forces.y = 0;
        forces.z = (endPos.z - startPos.z) * 2;
    }

    public void PlayWinEffect()
    {
        // Spawns at a fixed world point 7 units above the origin.
        PlayEffect(winEffect, new Vector3(0, 7.0f, 0));
    }

    /// <summary>
    /// The shape scale is (1, scaleX, scaleY), so the two arguments size the shape's y and z axes;
    /// the prefab needs a child named "Lighnting".
    /// </summary>
    public GameObject PlayLightBall(Vector3 pos, float scaleX, float scaleY)
    {
        var eff = Instantiate(lightBallEffect);
        eff.transform.position = pos;
        var obj = eff.transform.Find("Lighnting");
        ParticleSystem particleSys = obj.GetComponent<ParticleSystem>();
        var shape = particleSys.shape;
        shape.scale = new Vector3(1, scaleX, scaleY);

        return eff;
    }

    /// <summary>
    /// Repositions and rescales an existing instance immediately, unlike ChangeHoleWall, which
    /// tweens.
    /// </summary>
    public void ChangeLightBall(GameObject eff, Vector3 pos, float scaleX, float scaleY)
    {
        eff.transform.position = pos;
        var obj = eff.transform.Find("Lighnting");
        ParticleSystem particleSys = obj.GetComponent<ParticleSystem>();
        var shape = particleSys.shape;
        shape.scale = new Vector3(1, scaleX, scaleY);
    }

    /// <summary>
    /// Derives three pieces from width x: each step moves them half a unit inward, thickens them by
    /// one and shortens the first piece's length by two. At x = 0 the first piece is at z 3.5 with
    /// shape (1,1,11) and the others are at x ±6 with shape (1,7,1); at x = 2 the first is at z 2.5
    /// with shape (1,3,7), and the others are at x 5.5 and -4.5 with shape (1,7,3).
    /// </summary>
    public void PlayLightBallByTile(int x)
    {

        var x2 = 11.0f;
        var y1 = 1.0f;
        var y2 = 1.0f;
        var x3 = 7.0f;
        Vector3 pos1 = new Vector3(0.5f, 0.01f, 3.5f);
        Vector3 pos2 = new Vector3(6.5f, 0.01f, 0.5f);
        Vector3 pos3 = new Vector3(-5.5f, 0.01f, 0.5f);
        pos1.z -= x * 0.5f;
        x2 -= x * 2;
        y1 += x;
        y2 += x;
        pos2.x -= x * 0.5f;
        pos3.x += x * 0.5f;

        lightBallEffects[0] = PlayLightBall(pos1, y1, x2);
        lightBallEffects[1] = PlayLightBall(pos2, x3, y2);
        lightBallEffects[2] = PlayLightBall(pos3, x3, y2);
    }

    /// <summary>
    /// Repeats PlayLightBallByTile's geometry on the stored instances, so it needs
    /// PlayLightBallByTile to have run first; otherwise the slots are null.
    /// </summary>
    public void ChangeLightBallByTile(int x)
    {

        var x2 = 11.0f;
        var y1 = 1.0f;
        var y2 = 1.0f;
        var x3 = 7.0f;
        Vector3 pos1 = new Vector3(0.5f, 0.01f, 3.5f);
        Vector3 pos2 = new Vector3(6.5f, 0.01f, 0.5f);
        Vector3 pos3 = new Vector3(-5.5f, 0.01f, 0.5f);
        pos1.z -= x*0.5f;
        x2 -= x*2;
        y1 += x;
        y2 += x;
        pos2.x -= x * 0.5f;
        pos3.x += x * 0.5f;

        ChangeLightBall(lightBallEffects[0], pos1, y1, x2);
        ChangeLightBall(lightBallEffects[1], pos2, x3, y2);
        ChangeLightBall(lightBallEffects[2], pos3, x3, y2);
    }

    /// <summary>
    /// The wall's size goes into localScale x and y, while the light ball's size goes into shape y
    /// and z.
    /// </summary>
    public GameObject PlayHoleWall(Vector3 pos, float scaleX, float scaleY)
    {
        var eff = Instantiate(holeWall);
        eff.transform.position = pos;
        eff.transform.localScale = new Vector3(scaleX, scaleY, 1);
        return eff;
    }

    /// <summary>
    /// Moves and scales over holeEffectAnimTime with DOTween, so the wall reaches its new size two
    /// seconds later.
    /// </summary>
    public void ChangeHoleWall(GameObject eff, Vector3 pos, float scaleX, float scaleY)
    {
        eff.transform.DOMove(pos, holeEffectAnimTime);
        eff.transform.DOScale(new Vector3(scaleX, scaleY, 1), holeEffectAnimTime);
    }

    /// <summary>
    /// Uses the same positions as the light balls but passes each size pair in the opposite order
    /// to match PlayHoleWall's localScale (scaleX, scaleY, 1) mapping.
    /// </summary>
    public void PlayHoleWallByTile(int x)
    {

        var x2 = 11.0f;
        var y1 = 1.0f;
        var y2 = 1.0f;
        var x3 = 7.0f;
        Vector3 pos1 = new Vector3(0.5f, 0.01f, 3.5f);
        Vector3 pos2 = new Vector3(6.5f, 0.01f, 0.5f);
        Vector3 pos3 = new Vector3(-5.5f, 0.01f, 0.5f);
        pos1.z -= x * 0.5f;
        x2 -= x * 2;
        y1 += x;
        y2 += x;
        pos2.x -= x * 0.5f;
        pos3.x += x * 0.5f;

        holeWalls[0] = PlayHoleWall(pos1, x2, y1);
        holeWalls[1] = PlayHoleWall(pos2, y2, x3);
        holeWalls[2] = PlayHoleWall(pos3, y2, x3);
    }

    /// <summary>
    /// Needs PlayHoleWallByTile to have filled holeWalls first.
    /// </summary>
    public void ChangeHoleWallByTile(int x)
    {
        var x2 = 11.0f;
        var y1 = 1.0f;
        var y2 = 1.0f;
        var x3 = 7.0f;
        Vector3 pos1 = new Vector3(0.5f, 0.01f, 3.5f);
        Vector3 pos2 = new Vector3(6.5f, 0.01f, 0.5f);
        Vector3 pos3 = new Vector3(-5.5f, 0.01f, 0.5f);
        pos1.z -= x*0.5f;
        x2 -= x*2;
        y1 += x;
        y2 += x;
        pos2.x -= x * 0.5f;
        pos3.x += x * 0.5f;

        ChangeHoleWall(holeWalls[0], pos1, x2, y1);
        ChangeHoleWall(holeWalls[1], pos2, y2, x3);
        ChangeHoleWall(holeWalls[2], pos3, y2, x3);
    }

    /// <summary>
    /// Builds the walls and lightning for width x; ChangeHoleEffect later resizes the same objects.
    /// </summary>
    public void PlayHoleEffect(int x)
    {
        PlayHoleWallByTile(x);
        PlayLightBallByTile(x);
    }

    public void ChangeHoleEffect(int x)
    {
        ChangeHoleWallByTile(x);
        ChangeLightBallByTile(x);
    }

    public void PlayCollideEffect(Vector3 startPos)
    {
        PlayEffect(collideEffect, startPos);
    }

    /// <summary>
    /// True only for an in-range index with a prefab that has a Rigidbody, which is the same test
    /// PlayEffect uses to choose projectile handling.
    /// </summary>
    public bool IsProjEffect(int effectIndex)
    {
        if (effectIndex < 0 || effectIndex >= effects.Length)
            return false;
        return effects[effectIndex] != null &&
                effects[effectIndex].GetComponent<Rigidbody>();
    }

    /// <summary>
    /// Spawns a prefab at startPos. The cleanup components are added only when the root carries a
    /// ParticleSystem and autoDestroy is set; otherwise the caller owns the instance.
    /// </summary>
    public GameObject PlayEffect(GameObject effect, Vector3 startPos, bool autoDestroy=true)
    {
        var eff = Instantiate(effect);
        eff.transform.position = startPos;
        var particleSys = eff.GetComponent<ParticleSystem>();
        if (autoDestroy && particleSys != null)
        {
            if (particleSys.loop)
            {
                eff.gameObject.AddComponent<CFX_AutoStopLoopedEffect>();
            }
            eff.gameObject.AddComponent<CFX_AutoDestructShuriken>();
        }
        return eff;
    }

    /// <summary>
    /// No bounds check; the value is only returned.
    /// </summary>
    public float GetEffectDelay(int effectIndex)
    {
        return effectDelays[effectIndex];
    }

    /// <summary>
    /// Any count above 1 counts, including the codes 10, 20 and 200.
    /// </summary>
    public bool IsMultiEffect(int effectIndex)
    {
        if (effectCounts[effectIndex] > 1)
            return true;
        return false;
    }

    public void PlayMultiEffect(int effectIndex, Vector3 startPos, Vector3 endPos)
    {
        var num = effectCounts[effectIndex];
        // Counts 2 to 5 drop a num by num block of tiles whose corner is one tile down-left of the
        // target tile, clamped. For example, num 3 at target tile (4,4) gives corner (3,3) and
        // nine drops covering tiles 3 to 5 on each axis. Only the corner is clamped, not each
        // tile.
        if (num > 1 && num < 6)
        {
            var tile = tileTool.GetTileBy3D(endPos);
            tile.x--;
            tile.y--;
            tile = tileTool.ClampTile(tile);
            float y = 10;
            for (int i = 0; i < num; ++i)
            {
                for (int j = 0; j < num; ++j)
                {
                    var tmp = new Vector2Int();
                    tmp.x = tile.x + i;
                    tmp.y = tile.y + j;
                    Vector3 newEndPos = tileTool.GetTileCenterPos(tmp.x, tmp.y);
                    // These locals are declared inside the loop body, so each delayed closure
                    // captures its own start and end points instead of the last iteration's.
                    Vector3 newStartPos = newEndPos;
                    newStartPos.y = y;
                    // Each drop falls from height 10 onto its tile centre after a random 0 to 0.5
                    // second delay.
                    StartCoroutine(DelayToInvoke.DelayToInvokeDo(delegate
                    {
                        PlayEffect(effectIndex, newStartPos, newEndPos, true, 1f);
                    }, UnityEngine.Random.RandomRange(0.0f, 0.5f)));

                }
            }
        }
        else if (num == 10 || num == 100)
        {

            if (num == 10)
            {
                // Four shots toward points 50 units out along +x, -x, +z and -z; the 0.1 nudge
                // gives each shot its own spawn point.
                float offset = 0.1f;
                this.PlayEffect(effectIndex, startPos + new Vector3(offset, 0, 0), new Vector3(50, startPos.y, startPos.z));
                this.PlayEffect(effectIndex, startPos + new Vector3(-offset, 0, 0), new Vector3(-50, startPos.y, startPos.z));
                this.PlayEffect(effectIndex, startPos + new Vector3(0, 0, offset), new Vector3(startPos.x, startPos.y, 50));
                this.PlayEffect(effectIndex, startPos + new Vector3(0, 0, -offset), new Vector3(startPos.x, startPos.y, -50));
            }
        }
        else if(num == 20)
        {
            // Count 20 fires one shot along a single axis chosen in order +x, -x, +z, -z. For
            // example, start (0,0,0) and end (2,0,5) fire along +x because x is tested first. If
            // end matches start in x and z, nothing spawns.
            if (endPos.x > startPos.x)
            {
                this.PlayEffect(effectIndex,
                    startPos,
                    new Vector3(50, startPos.y, startPos.z));
            }
            else if (endPos.x < startPos.x)
            {
                this.PlayEffect(effectIndex,
                    startPos,
                    new Vector3(-50, startPos.y, startPos.z));
            }
            else if (endPos.z > startPos.z)
            {
                this.PlayEffect(effectIndex,
                    startPos,
                    new Vector3(startPos.x, startPos.y, 50));
            }
            else if (endPos.z < startPos.z)
            {
                this.PlayEffect(effectIndex,
                    startPos,
                    new Vector3(startPos.x, startPos.y, -50));
            }
        }
        else if(num > 11 && num <16)
        {
            float offset = UnityEngine.Random.Range(1.0f, 2.5f);
            offset = 2.5f;
            // Corners of a square 5 units on a side centred on startPos, aligned with the tile
            // grid's axes.
            Vector3 pos11 = startPos - tileTool.GetXDirection() * offset - tileTool.GetYDirection() * offset;
            Vector3 pos12 = startPos - tileTool.GetXDirection() * offset + tileTool.GetYDirection() * offset;
            Vector3 pos13 = startPos + tileTool.GetXDirection() * offset - tileTool.GetYDirection() * offset;
            Vector3 pos14 = startPos + tileTool.GetXDirection() * offset + tileTool.GetYDirection() * offset;

            // Each shot starts at a random point on one side and aims at a random point on the
            // opposite side, giving two crossings per axis.
            this.PlayEffect(effectIndex, RandomBetween2Vector3(pos12, pos11),
                RandomBetween2Vector3(pos14, pos13));
            this.PlayEffect(effectIndex, RandomBetween2Vector3(pos14, pos13),
                RandomBetween2Vector3(pos12, pos11));
            this.PlayEffect(effectIndex, RandomBetween2Vector3(pos12, pos14),
                RandomBetween2Vector3(pos11, pos13));
            this.PlayEffect(effectIndex, RandomBetween2Vector3(pos11, pos13),
                RandomBetween2Vector3(pos12, pos14));
        }
        else
        {
            // Any other count, including 0, 1 and 200, plays a single effect.
            this.PlayEffect(effectIndex, startPos, endPos);
        }
    }

    Vector3 RandomBetween2Vector3(Vector3 start, Vector3 end)
    {
        // Picks a uniformly random point on the segment between the two vectors.
        float v = UnityEngine.Random.Range(0.0f, 1.0f);
        return Vector3.Lerp(start, end, v);
    }

    /// <summary>
    /// Returns null for an out-of-range index or an empty slot. Otherwise it lifts both points by
    /// the effect's offset and applies a uniform scale.
    /// </summary>
    public GameObject PlayEffect(int effectIndex, Vector3 startPos, Vector3 endPos, bool autoDestroy = true, float speedScale=1.0f)
    {
        if (effectIndex < 0 || effectIndex >= effects.Length)
            return null;

        if (effects[effectIndex] != null)
        {
            Vector3 newStartPos = startPos;
            newStartPos += new Vector3(0, effectOffset[effectIndex], 0);
            Vector3 newEndPos = endPos;
            newEndPos += new Vector3(0, effectOffset[effectIndex], 0);
            var eff = Instantiate(effects[effectIndex]);
            eff.transform.position = newStartPos;
            eff.transform.localScale = new Vector3(
                effectScales[effectIndex],
                effectScales[effectIndex],
                effectScales[effectIndex]
                );
            // Projectiles face the end point and get a push of speed times speedScale (500 by
            // default). A Rigidbody without either projectile script is only turned to face the
            // end point.
            if (eff.GetComponent<Rigidbody>())
            {
                eff.transform.LookAt(newEndPos);
                if (eff.GetComponent<ETFXProjectileScript>() != null)
                {
                    eff.GetComponent<Rigidbody>().AddForce(eff.transform.forward * speed * speedScale);
                    eff.GetComponent<ETFXProjectileScript>().endPos = newEndPos;
                }
                if (eff.GetComponent<PolygonProjectileScript>() != null)
                {
                    eff.GetComponent<Rigidbody>().AddForce(eff.transform.forward * speed * speedScale);
                    eff.GetComponent<PolygonProjectileScript>().endPos = newEndPos;
                }
            }
            else
            {
                // A stationary effect sits at the end point with its height set to the offset
                // alone, not endPos.y plus the offset; for example, endPos.y 3 and offset 0.5 give
                // a height of 0.5.
                newEndPos.y = effectOffset[effectIndex];
                eff.transform.position = newEndPos;
                var particleSys = eff.GetComponent<ParticleSystem>();
                if (autoDestroy && particleSys != null)
                {
                    if (particleSys.loop)
                    {
                        eff.gameObject.AddComponent<CFX_AutoStopLoopedEffect>();
                    }
                    eff.gameObject.AddComponent<CFX_AutoDestructShuriken>();
                }
                if (effectCounts[effectIndex] == 200)
                {
                    // Count 200 makes a placed effect rise to height 2 over 2 seconds.
                    eff.transform.DOMoveY(2f, 2f);
                }
            }
            return eff;
        }
        return null;
    }

    /// <summary>
    /// Objects whose root has a ParticleSystem get the same cleanup components PlayEffect adds
    /// instead of being destroyed at once; anything else is destroyed immediately.
    /// </summary>
    public void DestroyEffect(GameObject projectile)
    {
        var particleSys = projectile.GetComponent<ParticleSystem>();
        if (particleSys != null)
        {
            if (particleSys.loop)
            {
                particleSys.gameObject.AddComponent<CFX_AutoStopLoopedEffect>();
            }
            particleSys.gameObject.AddComponent<CFX_AutoDestructShuriken>();
        }
        else
            Destroy(projectile);
    }
}
