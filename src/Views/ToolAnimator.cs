using UnityEngine;
using QUARENEX.Business;

namespace QUARENEX.Views
{
    /// <summary>
    /// Keeps the tool and the animation it plays; nothing is drawn.
    /// </summary>
    public class ToolAnimator : MonoBehaviour
    {
        public Tool Tool { get; private set; }
        public string AnimationName { get; private set; }
        public bool Loop { get; private set; }

        public void Init(Tool tool, string animationName, bool loop)
        {
            Tool = tool;
            AnimationName = animationName;
            Loop = loop;
        }
    }
}
