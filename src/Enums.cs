/*
 * Shared enumerations for camera modes, controller buttons indexed 0 to 12, animation rig types
 * and which limbs supply a hitbox.
 */
using UnityEngine;

public enum TPCameraMode
{
	FreeDirectional = 0, FixedAngle, FixedPoint
}

public enum InputName
{
	A = 0,
	B = 1,
	X = 2,
	Y = 3,
	RB = 4,
	LB = 5,
	RT = 6,
	LT = 7,
	LeftStickClick = 8,
	RightStickClick = 9,
	Start = 10,
	Back = 11,
	Inventory = 12
}

public enum AnimationType
{
	Humanoid = 0,
	Generic = 1
}

public enum HitboxFrom
{
	LeftArm = 0,
	RightArm = 1,
	BothArms = 2,
	LeftLeg = 3,
	RightLeg = 4,
	BothLegs = 5
}
