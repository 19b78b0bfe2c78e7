/*
 * Tells the GameManager, found by name at start, each time this object collides with anything
 * tagged Ground.
 */
using UnityEngine;

public class BarrelFall : MonoBehaviour {

    private GameManager gm;

    // Use this for initialization
    void Start () {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();

    }

    private void OnCollisionEnter(Collision coll)
    {
        if (coll.collider.gameObject.CompareTag("Ground"))
        {
            gm.BarrelDropped();
        }
    }
}
