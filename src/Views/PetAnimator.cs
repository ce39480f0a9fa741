using UnityEngine;

namespace QUARENEX.Views
{
    /// <summary>
    /// Keeps the pet customization and the animation it plays; nothing is drawn.
    /// </summary>
    public class PetAnimator : MonoBehaviour
    {
        public int CustomizationId { get; private set; }
        public string AnimationName { get; private set; }
        public bool Loop { get; private set; }

        public void Init(int customizationId, string animationName, bool loop)
        {
            CustomizationId = customizationId;
            AnimationName = animationName;
            Loop = loop;
        }
    }
}
