using System;
using UnityEngine;

namespace QUARENEX.Views
{
    /// <summary>
    /// Plays the player's animations in the player's skin; nothing is drawn.
    /// </summary>
    public class PlayerAnimator : MonoBehaviour
    {
        public void Init(string skeletonDataPath)
        {
        }

        public void PlayAnimation(string animationName, bool loop, Action startCallback, Action completeCallback)
        {
        }

        public void UpdatePlayerSkin(int headId, int bodyId, int hatId)
        {
        }
    }
}
