using UnityEngine;
using QUARENEX.Business;

namespace QUARENEX.Views
{
    /// <summary>
    /// Plays the tool's animations; nothing is drawn.
    /// </summary>
    public class ToolAnimator : MonoBehaviour
    {
        public void Init(Tool tool, string animationName, bool loop)
        {
        }
    }
}
