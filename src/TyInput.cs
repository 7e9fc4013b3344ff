/*
 * Turns Unity touch input into a single per-frame gesture state that other scenes poll through
 * State and the Is* helpers, along with the first touch's position, delta and delta time. Update
 * rebuilds the state every frame from the touch count and the first touch's phase. Init records
 * the start position and time on a press, and CheckFlick uses these when the finger lifts to tell
 * a flick from a plain release, storing the flick's speed and vector.
 */
using UnityEngine;
using System.Collections.Generic;

public class TyInput : SingletonMonoBehaviour<TyInput> {
	public enum STATE {
		NONE,
		TOUCH_DOWN,
		TOUCH,
		TOUCH_UP,
		SWIPE,
		FLICK,
		PINCH,
	};

	[SerializeField]
	private float touchedDistance = 5.0f;
	private const float cStopTime = 0.05f;

	[SerializeField]
	private float flickTime = 0.5f;
	[SerializeField]
	private float flickMinDistance = 15.0f;
	[SerializeField]
	private float flickMaxDistance = 1000.0f;
	[SerializeField]
	private int flickDegRange = 360;

	private STATE state;
	private float startTouchTime;
	private float saveTime;
	private Vector3 startTouchPos;
	private Vector3 saveTouchPos;
	private float stopedTime;

	private Vector3 pos;
	private Vector3 deltaPos;
	private float deltaTime;
	private float flickVellocity;
	private Vector3 flickVec;

	public STATE State {
		get { return state; }
	}
	public Vector3 Pos {
		get { return pos; }
	}
	public Vector3 DeltaPos {
		get { return deltaPos; }
	}
	public float DeltaTime {
		get { return deltaTime; }
	}
	public float FlickVellocity {
		get { return flickVellocity; }
	}
	public Vector3 FlickVec {
		get { return flickVec; }
	}

	public bool IsTouchDown() {
		return state == STATE.TOUCH_DOWN;
	}
	public bool IsTouch() {
		return state == STATE.TOUCH;
	}
	public bool IsTouchUp() {
		return state == STATE.TOUCH_UP;
	}
	public bool IsSwipe() {
		return state == STATE.SWIPE;
	}
	public bool IsFlick() {
		return state == STATE.FLICK;
	}
	public bool IsPinch() {
		return state == STATE.PINCH;
	}

	protected void Awake() {
		base.Awake();
		state = STATE.NONE;
	}

	void Update() {
		// With no touches the state drops to NONE and the position and delta reset to zero, so
		// readers see zeros rather than stale values.
		if(0 == Input.touchCount) {
			state = STATE.NONE;
			InitializeParameter();
			return;
		}

		var touches = new List<Touch>();
		for(int i = 0; i < Input.touchCount; i++) {
			touches.Add(Input.GetTouch(i));
		}

		pos = touches[0].position;
		deltaPos = touches[0].deltaPosition;
		deltaTime = touches[0].deltaTime;
		
		// Two or more fingers always give PINCH, whatever their phases, while pos and delta still
		// come from the first touch.
		if(1 == touches.Count) {
            switch(touches[0].phase) {
				// Began lasts one frame, so TOUCH_DOWN is seen for a single Update; this is the
				// only place the flick start point and time are recorded.
				case TouchPhase.Began:
					state = STATE.TOUCH_DOWN;
					Init(touches[0].position, Time.time);
					break;
				case TouchPhase.Stationary:
					state = STATE.TOUCH;
					break;
				case TouchPhase.Moved:
					state = STATE.SWIPE;
					break;
				case TouchPhase.Ended:
					// CheckFlick runs before state is reassigned, so it still sees the previous
					// frame's TOUCH or SWIPE state.
					if(CheckFlick(touches[0].position)) {
						state = STATE.FLICK;
					} else {
						state = STATE.TOUCH_UP;
					}
					break;
				case TouchPhase.Canceled:
					state = STATE.NONE;
					break;
			}
		} else {
			state = STATE.PINCH;
		}
	}

	private void Init(Vector3 pos_, float time_) {
		saveTouchPos = startTouchPos = pos_;
		saveTime = startTouchTime = time_;
		stopedTime = cStopTime;
		flickVellocity = 0;
		flickVec = new Vector3(0, 0, 0);
	}

	private bool CheckFlick(Vector3 pos_) {
		// A release after PINCH, or one with no stationary or moving frame, is never a flick and
		// becomes TOUCH_UP.
		if(STATE.TOUCH != state && STATE.SWIPE != state)	return false;

		float time = Time.time - startTouchTime;
		if(flickTime < time)	return false;

		float dist = Vector3.Distance(startTouchPos, pos_);
		// Both bounds are exclusive: with the defaults, a travel of exactly 15 or exactly 1000 is
		// rejected.
		if(flickMinDistance >= dist || flickMaxDistance <= dist)	return false;

		// Atan2 of the start minus the end, shifted by 180, gives 0–360 degrees clockwise from
		// screen up. For example, a move straight right gives -90 + 180 = 90, a move straight up
		// gives 360, and a move straight down gives 180.
		float rad = Mathf.Atan2(startTouchPos.x - pos_.x, startTouchPos.y - pos_.y);
		int deg = (int)(rad * Mathf.Rad2Deg);
		deg = Mathf.RoundToInt(deg + 180);
		if(!CheckFlickDeg(0, deg))	return false;

		// For example, a 100-pixel move upward in 0.2 s gives a speed of 500 and a vector of (0,
		// 100).
		flickVellocity = dist / time;
		flickVec = pos_ - startTouchPos;

		return true;
	}

	private bool CheckFlickDeg(int ruleDeg, int deg) {
		int minDeg = ruleDeg - flickDegRange;
		int maxDeg = ruleDeg + flickDegRange;

		// The windows are open intervals around ruleDeg and ruleDeg+360. With flickDegRange 360
		// and ruleDeg 0, the first window covers 0–359 and the second covers 360, so every
		// direction passes.
		if(minDeg < deg && maxDeg > deg)	return true;

		minDeg += 360;
		maxDeg += 360;
		if(minDeg < deg && maxDeg > deg)	return true;

		return false;
	}

	private void InitializeParameter() {
		pos = new Vector3(0, 0, 0);
		deltaPos = new Vector3(0, 0, 0);
		deltaTime = 0;
	}

	/// <summary>
	/// Reads Input directly instead of the cached first touch, and returns zero when the index is
	/// out of range; for example, GetPos(1) with one finger down returns (0, 0).
	/// </summary>
	public Vector2 GetPos(int _index = 0) {
		if(Input.touchCount <= _index)
			return new Vector2(0, 0);

		return Input.GetTouch(_index).position;
	}
}
