using UnityEngine;

namespace QUARENEX.Views
{
    /// <summary>
    /// The moving background shown behind full-screen panels, in a colour and at a depth of the
    /// panel's choosing.
    /// </summary>
    public class AnimatedBackgroundView : MonoBehaviour
    {
        public GameObject Background;

        public string ColorCode { get; private set; }
        public int Depth { get; private set; }

        public void ShowAnimatedBackground(string colorCode, int depth)
        {
            ColorCode = colorCode;
            Depth = depth;
            Background.SetActive(true);
        }

        public void HideAnimatedBackground()
        {
            Background.SetActive(false);
        }
    }
}
