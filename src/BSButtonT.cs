/*
 * Button states and button events are numbered from zero, so normal and onEnter are the defaults.
 */
using UnityEngine;

public enum ButtonStates
{
    normal,
    hover,
    pressed,
}

public enum ButtonEvents
{
    onEnter,
    onHover,
    onExit,
    onDown,
    onPress,
    onUp
}
