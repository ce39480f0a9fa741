using System;
using UnityEngine;

namespace QUARENEX.Views
{
    /// <summary>
    /// Keeps the player's skeleton, skin and current animation; nothing is drawn.
    /// </summary>
    public class PlayerAnimator : MonoBehaviour
    {
        public string SkeletonDataPath { get; private set; }
        public string AnimationName { get; private set; }
        public bool Loop { get; private set; }
        public int HeadId { get; private set; }
        public int BodyId { get; private set; }
        public int HatId { get; private set; }

        public void Init(string skeletonDataPath)
        {
            SkeletonDataPath = skeletonDataPath;
        }

        /// <summary>
        /// The callbacks run when the animation starts and ends; with nothing drawn both run at once.
        /// </summary>
        public void PlayAnimation(string animationName, bool loop, Action startCallback, Action completeCallback)
        {
            AnimationName = animationName;
            Loop = loop;
            startCallback?.Invoke();
            completeCallback?.Invoke();
        }

        public void UpdatePlayerSkin(int headId, int bodyId, int hatId)
        {
            HeadId = headId;
            BodyId = bodyId;
            HatId = hatId;
        }
    }
}
