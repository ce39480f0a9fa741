using UnityEngine;

namespace QUARENEX.Views
{
    /// <summary>
    /// Keeps the skeleton and the animation it plays; nothing is drawn.
    /// </summary>
    public class UIAnimator : MonoBehaviour
    {
        public string SkeletonDataPath { get; private set; }
        public string AnimationName { get; private set; }
        public bool Loop { get; private set; }

        public void Init(string skeletonDataPath)
        {
            SkeletonDataPath = skeletonDataPath;
        }

        public void PlayAnimation(string animationName, bool loop)
        {
            AnimationName = animationName;
            Loop = loop;
        }
    }
}
