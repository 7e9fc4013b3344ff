/*
 * An int that Update shifts by a delta and then clamps to the bounds given to the constructor.
 */
using UnityEngine;

public class LimitedValue {
	private readonly int LOWER;
	private readonly int UPPER;
	private int value;
	
	public LimitedValue(int lower_, int upper_, int start_){
		LOWER = lower_;
		UPPER = upper_;
		value = start_;
	}
	
	public int Value{
		
		get{
			return value;
		}
		
		set{
			this.value = value;
		}
	}
	
	public void Update(int value_){
		value += value_;
		// With bounds 0..10, a value of 8 plus 5 gives 13, which is clamped to 10.
		value =     LOWER >= value ? LOWER : value;
		value = UPPER <= value ? UPPER : value;
	}
}
