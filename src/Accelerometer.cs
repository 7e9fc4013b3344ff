/*
 * Smooths the device tilt reading with a low-pass filter each frame and exposes the smoothed
 * vector, its screen-plane angle from Atan2(y, x) in radians, and its x-y length. Start seeds the
 * value with a raw reading, so smoothing does not begin from zero.
 */
using UnityEngine;

public class Accelerometer : SingletonMonoBehaviour<Accelerometer> {
    private GameObject debugLog;
    const float FILTER = 0.1f;

    private Vector3 acceleration;

    public Vector3 Acceleration {
        get { return acceleration; }
    }

    void Start() {
        debugLog = GameObject.Find("Text_DebugLog");
        acceleration = Input.acceleration;
    }

    void Update() {
        Vector3 prevAcceleration = acceleration;
        acceleration = Input.acceleration;

        // Each axis keeps 90% of the previous value and takes 10% of the new one. For example,
        // with prev.x = 0 and a steady raw x of 1, x becomes 0.1 and then 0.19.
        acceleration.x = acceleration.x * FILTER + prevAcceleration.x * (1 - FILTER);
        acceleration.y = acceleration.y * FILTER + prevAcceleration.y * (1 - FILTER);
        acceleration.z = acceleration.z * FILTER + prevAcceleration.z * (1 - FILTER);
    }

    public float GetRadian() {
        Vector3 ac = acceleration.normalized;
        return Mathf.Atan2(ac.y, ac.x);
    }
    
    public float GetMagnitude() {
        return Vector2.Distance(Vector2.zero, new Vector2(acceleration.x, acceleration.y));
    }
}
