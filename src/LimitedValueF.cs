/*
 * The float counterpart of LimitedValue: Update adds a delta, then clamps to the bounds set at
 * construction.
 */
using UnityEngine;

public class LimitedValueF {
	private readonly float LOWER;
	private readonly float UPPER;
	private float value;

	public LimitedValueF(float lower_, float upper_, float start_){
		LOWER = lower_;
		UPPER = upper_;
		value = start_;
	}

	public float Value{

		get{
			return value;
		}

		set{
			this.value = value;
		}
	}

	public void Update(float value_){
		value += value_;
		// With bounds 0..1, a value of 0.2 plus -0.5 gives -0.3, which is clamped to 0.
		value =     LOWER >= value ? LOWER : value;
		value = UPPER <= value ? UPPER : value;
	}
}
