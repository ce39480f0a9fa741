/*
 * Sets a RectTransform's sizeDelta, and SetWidth keeps the current y. With stretched anchors,
 * sizeDelta adds to the anchored area rather than giving the absolute size.
 */
using UnityEngine;

namespace QUARENEX
{
    public static class RectTransformExtensions
    {
        public static void SetSize(this RectTransform rectTransform, Vector2 size)
        {
            rectTransform.sizeDelta = size;
        }

        public static void SetWidth(this RectTransform rectTransform, float width)
        {
            rectTransform.sizeDelta = new Vector2(width, rectTransform.sizeDelta.y);
        }
    }
}
