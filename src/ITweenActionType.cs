/*
 * Lists eight named tween action kinds, with default values 0 to 7.
 */
using UnityEngine;

public enum iTweenActionType
{
    SCALE,
    ROTATE,
    BLINKEYE,
    ROTATE360,
    ROTATE360FLIPY,
    SHAKE,
    PUNCH,
    BLINK,
};
