/*
 * Holds shared game constants: the fourteen achievement identifiers, numbered 1 to 14.
 */
using UnityEngine;

public class Const{

	public enum Achievement{
		BoredToDeath = 1,
		SafeHands = 2,
		Dangerous = 3,
		ChildsPlay = 4,
		Crossed = 5,
		LiftFinger = 6,
		ExpertSmasher = 7,
		FastAndFurious = 8,
		KnifePoint = 9,
		Ticklish = 10,
		NoToothDecay = 11,
		PenPrick = 12,
		PencilPusher = 13,
		Butterfly = 14
	}
}
