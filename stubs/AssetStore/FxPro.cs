// Stand-in for the FxPro camera effect: a component on the camera that is switched on (nothing is drawn).
using UnityEngine;

public class FxPro : MonoBehaviour
{
}
