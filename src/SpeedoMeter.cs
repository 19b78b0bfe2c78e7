/*
 * Rotates a needle about the Z axis in proportion to speed.
 */
using UnityEngine;

public class SpeedoMeter : MonoBehaviour
{
    float ang;
  
    private float minAngle = 96.6f;
    private float maxAngle = -95.9f;

    
    
    // Use this for initialization
    void Start()
    {
    }

    public void ShowSpeed(float speed, float min, float max)
    {
        // Speed is clamped into min..max and mapped from 96.6° down to -95.9°, so halfway gives
        // 0.35°.
        ang = Mathf.Lerp(minAngle, maxAngle, Mathf.InverseLerp(min, max, speed));
        transform.eulerAngles = new Vector3(0, 0, ang);
    }
}
