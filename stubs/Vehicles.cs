// Stand-ins for the vehicle physics package's GasMotor (its power only: no wheels or physics here)
// and for the minimap package's Radar, whose markers follow their targets.
using System.Collections.Generic;
using UnityEngine;

public class GasMotor : MonoBehaviour
{
    public float power;
}

public class Radar : MonoBehaviour
{
    readonly List<(Transform marker, Transform target)> markers = new List<(Transform, Transform)>();

    /// <summary>Adds a marker, a child of this object, that follows the target.</summary>
    public void CreateNewRadarObject(GameObject target)
    {
        var marker = new GameObject("RadarMarker " + target.name).transform;
        marker.parent = transform;
        markers.Add((marker, target.transform));
    }

    void LateUpdate()
    {
        foreach (var (marker, target) in markers)
            if (target) marker.position = target.position;
    }
}
