/*
 * Shared enums for tween or animation playback: play direction, whether to disable the object
 * after playing forward or in reverse, how a disabled target is handled, and which input event
 * starts playback.
 */
using UnityEngine;

namespace AnimationOrTween
{
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    public enum DisableCondition
    {
        /// <summary>
        /// These values equal Direction's Reverse, Toggle and Forward numbers: -1, 0 and 1.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    public enum EnableCondition
    {
        DoNothing,
        EnableThenPlay,
        IgnoreDisabledState,
    }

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
}
