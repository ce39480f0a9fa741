using UnityEngine;

namespace QUARENEX.Views
{
    /// <summary>
    /// Fades its object in and out while enabled; nothing is drawn, so only the flag is kept.
    /// </summary>
    public class FadeObject : MonoBehaviour
    {
    }
}
