/*
 * Two serializable enums: a choice of X, Y or Z axis, and the states of a touch control sequence.
 */
using System;
using UnityEngine;

[Serializable]
public enum ConstraintAxis
{
	X = 0,
	Y = 1,
	Z = 2
}

[Serializable]
public enum ControlState
{
	WaitingForFirstTouch,
	WaitingForSecondTouch,
	MovingCharacter,
	WaitingForMovement,
	ZoomingCamera,
	RotatingCamera,
	WaitingForNoFingers
}
