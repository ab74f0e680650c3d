/*
 * Option enums for tweens: which event starts a tween, which way it plays, and whether to enable
 * its object at the start or disable it at the end.
 */
using UnityEngine;

namespace AnimationOrTween
{
    // Start - start animation
    // OnHover(true) - play forward / OnHover(false) - play in reverse
    // OnPress (true) - play forward / OnPress(false) - play in reverse
    // OnClick - play forward, then in reverse
    // OnHoverTrue - play forward / OnHoverFalse - play in reverse
    // OnPressTrue - play forward / OnPressFalse - play in reverse
    public enum Trigger
    {
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse,
    }

    public enum Direction
    {
        /// <summary>
        /// Forward and Reverse are 1 and -1, the same numbers DisableCondition gives
        /// DisableAfterForward and DisableAfterReverse.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    // What to do if the tweened object starts disabled
    public enum EnableCondition
    {
        DoNothing,
        EnableThenPlay,      // Enable object and start the tween forward
    }

    // What to do when the tween finishes
    public enum DisableCondition
    {
        DoNotDisable = 0,
        DisableAfterForward = 1,
        DisableAfterReverse = -1,
    }
}
