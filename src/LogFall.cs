/*
 * Tells the scene's GameManager a log dropped each time this object starts touching anything
 * tagged Ground.
 */
using UnityEngine;

public class LogFall : MonoBehaviour
{
    GameManager gm;
        
    private void Start()
    {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }
    
    private void OnCollisionEnter(Collision coll)
    {
        if (coll.collider.gameObject.CompareTag("Ground"))
        {
           gm.LogDropped();
        }
    }

}
