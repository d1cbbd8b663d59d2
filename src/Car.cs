/*
 * A serializable pair of enums that tags a car with a body type and a spec grade, where -1 means
 * none or base.
 */
using System;
using UnityEngine;

[Serializable]
public class Car {
	public enum CarType {
			None = -1, 
			Rally = 0,
			Limp = 1,
			Buggy = 2,
			Muscle = 3,
			HotRod = 4,
			Monster = 5,
			Bug = 6,
	};
	public CarType Type;
	
	public enum CarSpec {
			Base_Spec  = -1,
			F_Spec = 0,
			E_Spec = 1,
			D_Spec = 2,
			C_Spec = 3,
			B_Spec = 4,
			A_Spec = 5,
	};
	
	public CarSpec Spec;
}
