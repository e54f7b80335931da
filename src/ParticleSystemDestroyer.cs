using UnityEngine;

/// <summary>
/// Added to an effect as it starts playing. Once its ParticleSystem stops, the effect is destroyed,
/// or with isReallyDestroy off it is put away (deactivated) for reuse, without this destroyer.
/// </summary>
public class ParticleSystemDestroyer : MonoBehaviour
{
    public bool isReallyDestroy = true;

    void Update()
    {
        if (GetComponent<ParticleSystem>().isPlaying)
        {
            return;
        }
        if (isReallyDestroy)
        {
            Destroy(gameObject);
        }
        else
        {
            gameObject.SetActive(false);
            Destroy(this);
        }
    }
}
