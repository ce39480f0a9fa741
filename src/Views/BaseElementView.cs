/*
 * Element base whose helper makes every canvas rebuild its pending layout at once.
 */
using UnityEngine;

namespace QUARENEX.Views
{
    public class BaseElementView : BaseUIView
    {
        protected void UpdateScrollRect()
        {
            Canvas.ForceUpdateCanvases();
        }
    }
}
