/*
 * Maps a 1-based hero ID to a prefab, falling back to the first prefab for any out-of-range ID.
 */
using UnityEngine;

public class HeroFactory : MonoBehaviour
{
    public GameObject[] heroGameObjects;

    public GameObject GetHeroByID(int heroID)
    {
        heroID--;
        if(heroID >= 0 && heroID < heroGameObjects.Length)
        {
            return heroGameObjects[heroID];
        }
        return heroGameObjects[0];
    }
}
