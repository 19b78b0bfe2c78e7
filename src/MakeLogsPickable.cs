/*
 * Switches a log between two collider setups: all box colliders on and spheres off for picking, or
 * spheres on and box colliders mostly off for moving.
 */
using UnityEngine;

public class MakeLogsPickable : MonoBehaviour
{
    public void MakeLogPickable()
    {
        foreach (var boxCollider in GetComponents<BoxCollider>())
        {
            boxCollider.enabled = true;
        }
        foreach (var sphereCollider in GetComponents<SphereCollider>())
        {
            sphereCollider.enabled = false;
        }
    }
    
    public void MakeLogMovable()
    {
        var boxColliders = GetComponents<BoxCollider>();
        // The loop stops before the last box collider, which stays enabled.
        for (int i = 0; i < boxColliders.Length - 1; i++)
        {
            boxColliders[i].enabled = false;
        }
        foreach (var sphereCollider in GetComponents<SphereCollider>())
        {
            sphereCollider.enabled = true;
        }

        
    }
    
}
