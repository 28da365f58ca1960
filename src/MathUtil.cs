/*
 * Lazily builds and caches four two-key easing curves that run from (0,0) to (1,1). Each curve is
 * created on first access, and the same instance is returned afterwards, so any edits a caller
 * makes to a curve are seen by every later user. The curves differ only in their end tangents:
 * EasyIn and EasyOut put slope 2 at one end and 0 at the other. The Soft variants split the slope
 * between both ends as roughly 1.77 and 0.38.
 */
using UnityEngine;

public class MathUtil{
	private static AnimationCurve easyIn;
	private static AnimationCurve easyInSoft;
	private static AnimationCurve easyOut;
	private static AnimationCurve easyOutSoft;

	public static AnimationCurve EasyIn{
		get{
			if(easyIn == null){
				Keyframe[] keys = new Keyframe[2];
				keys[0] = new Keyframe(0,0);
				// Keyframe(time, value) leaves both tangents at 0, so this curve starts with slope
				// 2 and flattens to slope 0 at t = 1.
				keys[0].inTangent = 2.0f;
				keys[0].outTangent = 2.0f;
				keys[1] = new Keyframe(1,1);
				
				easyIn = new AnimationCurve(keys);
			}
			return easyIn;
		}
	}
	
	public static AnimationCurve EasyInSoft{
		get{
			if(easyInSoft == null){
				Keyframe[] keys = new Keyframe[2];
				keys[0] = new Keyframe(0,0);
				// Like EasyIn but gentler: slope 1.772024 at the start, with the end raised from 0
				// to 0.3780133.
				keys[0].inTangent = 1.772024f;
				keys[0].outTangent = 1.772024f;
				keys[1] = new Keyframe(1,1);
				keys[1].inTangent = 0.3780133f;
				keys[1].outTangent = 0.3780133f;
				
				easyInSoft = new AnimationCurve(keys);
			}
			return easyInSoft;
		}
	}
	
	public static AnimationCurve EasyOut{
		get{
			if(easyOut == null){
				Keyframe[] keys = new Keyframe[2];
				keys[0] = new Keyframe(0,0);
				keys[1] = new Keyframe(1,1);
				// Mirror of EasyIn: flat with slope 0 at t = 0 and reaching slope 2 at t = 1.
				keys[1].inTangent = 2.0f;
				keys[1].outTangent = 2.0f;
				
				easyOut = new AnimationCurve(keys);
			}
			return easyOut;
		}
	}
	
	public static AnimationCurve EasyOutSoft{
		get{
			if(easyOutSoft == null){
				Keyframe[] keys = new Keyframe[2];
				keys[0] = new Keyframe(0,0);
				keys[1] = new Keyframe(1,1);
				// Mirror of EasyInSoft: the 0.3780133 and 1.772024 tangents are swapped between
				// the two ends.
				keys[0].inTangent = 0.3780133f;
				keys[0].outTangent = 0.3780133f;
				keys[1].inTangent = 1.772024f;
				keys[1].outTangent = 1.772024f;
				
				easyOutSoft = new AnimationCurve(keys);
			}
			return easyOutSoft;
		}
	}
}
