using UnityEngine;

namespace QUARENEX.Views
{
    /// <summary>
    /// Plays the pet's animations; nothing is drawn.
    /// </summary>
    public class PetAnimator : MonoBehaviour
    {
        public void Init(int customizationId, string animationName, bool loop)
        {
        }
    }
}
