/*
 * ScrollRect for nested scroll views that decides at the start of each drag whether the gesture
 * belongs to itself or to parentScroll. OnBeginDrag compares the axes of the drag delta against
 * isVertical and records the choice in isSelf. OnDrag and OnEndDrag then forward to that same
 * target, so one drag never switches scroller midway.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VHScrollRect : ScrollRect
{
    public ScrollRect parentScroll;
    public bool isVertical;
    private bool isSelf;

    public override void OnBeginDrag(PointerEventData eventData)
    {
        // Direction comes from the drag's own delta, so touch and mouse drags are both handled.
        Vector2 delta = eventData.delta;
        //判断滑动方向
        if (isVertical)
        {
            // Equal movement on both axes fails this test, and the equivalent test in the
            // horizontal branch, so a tie goes to the parent in both modes.
            if (Mathf.Abs(delta.x) < Mathf.Abs(delta.y))       //纵向滑动
            {
                isSelf = true;
                base.OnBeginDrag(eventData);
            }
            else
            {
                isSelf = false;
                // Without parentScroll the drag is dropped here, and because isSelf is false the
                // later OnDrag and OnEndDrag calls are dropped too.
                if (parentScroll)
                {
                    parentScroll.OnBeginDrag(eventData);
                }
            }
        }
        else
        {
            if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))     //横向滑动
            {
                isSelf = true;
                base.OnBeginDrag(eventData);
            }
            else
            {
                isSelf = false;
                if (parentScroll)
                {
                    parentScroll.OnBeginDrag(eventData);
                }
            }
        }
    }

    public override void OnDrag(PointerEventData eventData)
    {
        if (isSelf)
        {
            base.OnDrag(eventData);
        }
        else
        {
            if (parentScroll)
            {
                parentScroll.OnDrag(eventData);
            }
        }
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        if (isSelf)
        {
            base.OnEndDrag(eventData);
        }
        else
        {
            if (parentScroll)
            {
                parentScroll.OnEndDrag(eventData);
            }
        }
    }
}
