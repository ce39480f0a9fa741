using UnityEngine;

namespace QUARENEX.Views
{
    /// <summary>
    /// Plays the NPC's animations; nothing is drawn.
    /// </summary>
    public class NpcAnimator : MonoBehaviour
    {
        public void Init(int npcId, string animationName, bool loop)
        {
        }

        public void PlayAnimation(string animationName)
        {
        }
    }
}
