using UnityEngine;

namespace QUARENEX.Views
{
    /// <summary>
    /// Keeps the NPC and the animation it plays; nothing is drawn.
    /// </summary>
    public class NpcAnimator : MonoBehaviour
    {
        public int NpcId { get; private set; }
        public string AnimationName { get; private set; }
        public bool Loop { get; private set; }

        public void Init(int npcId, string animationName, bool loop)
        {
            NpcId = npcId;
            AnimationName = animationName;
            Loop = loop;
        }

        public void PlayAnimation(string animationName)
        {
            AnimationName = animationName;
        }
    }
}
