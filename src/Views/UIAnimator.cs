using UnityEngine;

namespace QUARENEX.Views
{
    /// <summary>
    /// Plays a UI effect's animations; nothing is drawn.
    /// </summary>
    public class UIAnimator : MonoBehaviour
    {
        public void Init(string skeletonDataPath)
        {
        }

        public void PlayAnimation(string animationName, bool loop)
        {
        }
    }
}
