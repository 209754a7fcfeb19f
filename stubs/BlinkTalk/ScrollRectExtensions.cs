// Stand-in for BlinkTalk's ScrollRect extension: where to put the content so a child shows.
using UnityEngine;
using UnityEngine.UI;

namespace BlinkTalk
{
    public static class ScrollRectExtensions
    {
        /// <summary>
        /// The content's anchoredPosition that puts the child's centre on the viewport's centre,
        /// moving only along the axes the scroll rect scrolls.
        /// </summary>
        public static Vector2 GetSnapToPositionToBringChildIntoView(this ScrollRect scrollRect, RectTransform child)
        {
            RectTransform content = scrollRect.content;
            RectTransform viewport = scrollRect.viewport != null ? scrollRect.viewport : (RectTransform)scrollRect.transform;
            Transform space = content.parent;
            Vector2 shift = space.InverseTransformPoint(Centre(viewport)) - space.InverseTransformPoint(Centre(child));
            Vector2 position = content.anchoredPosition;
            return new Vector2(scrollRect.horizontal ? position.x + shift.x : position.x,
                               scrollRect.vertical ? position.y + shift.y : position.y);
        }

        static Vector3 Centre(RectTransform t)
        {
            Rect r = t.rect;
            return t.TransformPoint(new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0));
        }
    }
}
