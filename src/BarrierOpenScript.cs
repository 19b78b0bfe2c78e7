/*
 * Opens gates or barriers when an object tagged "OilTruck" enters this trigger. If this object's
 * name contains "Gate", its parent slides open once after 0.2 seconds. Otherwise every assigned
 * barrier rotates open and then closes again after a random 4 to 8 seconds.
 */
using UnityEngine;
using System.Collections;

public class BarrierOpenScript : MonoBehaviour
{
	public GameObject[] barriers;
	
	private void OnTriggerEnter(Collider col)
	{
		if (col.tag == "OilTruck")
		{
			if (transform.name.Contains("Gate"))
			{
				StartCoroutine(OpenGateAnim());
			}
			else
			{    
				foreach (GameObject barrier in barriers)
				{
					if (barrier.GetComponent<TweenRotation>())
					{
						barrier.GetComponent<TweenRotation>().PlayForward();
					}
                    // Each barrier gets its own reset timer, so barriers close independently; one
                    // without a TweenRotation still gets a timer that does nothing.
                    StartCoroutine(BarrierReset(barrier));
				}
			}
		}
    }
    
    private IEnumerator BarrierReset(GameObject barrier)
    {
        yield return new WaitForSeconds(Random.Range(4f, 8f));
        if (barrier.GetComponent<TweenRotation>())
        {
            barrier.GetComponent<TweenRotation>().PlayReverse();
        }
    }
	
	private IEnumerator OpenGateAnim()
	{
		yield return new WaitForSeconds(0.2f);
		transform.GetComponent<BoxCollider>().enabled = false;
		transform.parent.GetComponent<TweenPosition>().PlayForward();
	}
}
