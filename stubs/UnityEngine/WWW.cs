// Stand-in for UnityEngine.WWW: only its type, named in CoroutineConfig's list for xLua's code generation.
namespace UnityEngine
{
    public class WWW
    {
    }
}
