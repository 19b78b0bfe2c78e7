/*
 * Each physics step, this moves a student toward a waypoint under the truck's School_Bus3 child.
 * Boarding (isStudentMoving) goes from BusPos0 to BusPos1, opening both doors, then to BusPos2,
 * where the student stops. The last student also closes the doors, and ResetCamValues runs when
 * Door2's tween finishes. Going to school (isStudentToSchool) goes from BusPos1 to BusPos0, then
 * to schoolEndpointRef under the current level end collider. Start needs scene objects named
 * GameManager and UIController.
 */
using UnityEngine;
using UnityStandardAssets.Utility;

public class StudentMoving : MonoBehaviour
{
	GameManager GM;
	UIController uicontroller;

	public bool isStudentMoving,isLastStudent,isStudentToSchool;
	public Transform moveToObject;

	void Start ()
	{
		GM=GameObject.Find ("GameManager").GetComponent<GameManager> ();
		uicontroller=GameObject.Find ("UIController").GetComponent<UIController> ();
		 // The default target is BusPos0, the first boarding waypoint.
		 moveToObject=GM.Truck.transform.Find("School_Bus3").transform.Find("BusPos0");



	}
	
	void FixedUpdate ()
	{
		if (isStudentMoving ||isStudentToSchool)
		{
			
			// Inside FixedUpdate, Time.deltaTime is the fixed step, so the student moves one unit
			// per second. A waypoint counts as reached within 0.5 units.
			transform.position = Vector3.MoveTowards (transform.position, moveToObject.position, Time.deltaTime);
			transform.LookAt (moveToObject);
			if (isStudentMoving)
			{
				if (Vector3.Distance (transform.position, moveToObject.position) < 0.5f)
				{
					// BusPos2 is the final boarding waypoint. Reaching any other waypoint advances
					// the target.
					if (moveToObject.gameObject!=GM.Truck.transform.Find("School_Bus3").transform.Find("BusPos2").transform.gameObject)
					{
						
						if (moveToObject==GM.Truck.transform.Find("School_Bus3").transform.Find("BusPos0"))
						{
							moveToObject=GM.Truck.transform.Find("School_Bus3").transform.Find("BusPos1");
							GM.Truck.transform.Find("School_Bus3").transform.Find("Door1").GetComponent<TweenPosition>().PlayForward();
							GM.Truck.transform.Find("School_Bus3").transform.Find("Door2").GetComponent<TweenPosition>().PlayForward();
						}
						else if (moveToObject==GM.Truck.transform.Find("School_Bus3").transform.Find("BusPos1"))
						{
							moveToObject=GM.Truck.transform.Find("School_Bus3").transform.Find("BusPos2");

						}
						print("********************* TRUE ******************"+moveToObject.name);

					}
					else
					{
						print("********************* FALSE ******************");
						GetComponent<Animator> ().SetFloat ("Forward", 0f);
						isStudentMoving = false;
						transform.LookAt (GM.Truck.transform.Find("School_Bus3").transform.Find("BusPos1"));

						if (isLastStudent)
						{
							GM.Truck.transform.Find("School_Bus3").transform.Find("Door1").GetComponent<TweenPosition>().PlayReverse();
							GM.Truck.transform.Find("School_Bus3").transform.Find("Door2").GetComponent<TweenPosition>().PlayReverse();
							print("********** HEREH *******"+isStudentToSchool+ "school"+ isStudentMoving + "moving");
							// The final true argument makes the callback one-shot, so
							// ResetCamValues runs once, when the closing Door2 tween finishes.
							EventDelegate.Add(GM.Truck.transform.Find("School_Bus3").transform.Find("Door2").GetComponent<TweenPosition>().onFinished, ResetCamValues, true);
						}

						// Returning skips the school branch for this step.
						return;
					}


				}
			}
			if (isStudentToSchool)
			{
				

				if (Vector3.Distance (transform.position, moveToObject.position) < 0.5f)
				{
					
					// Reaching a bus waypoint advances the target, and BusPos0 leads to the school
					// endpoint. Reaching that endpoint stops the walk.
					if (moveToObject!=GM.currentLevelEndCollider.transform.Find("schoolEndpointRef").transform)
					{
						if (moveToObject==GM.Truck.transform.Find("School_Bus3").transform.Find("BusPos0"))
						{
							moveToObject=GM.currentLevelEndCollider.transform.Find("schoolEndpointRef").transform;
						}
						else if (moveToObject==GM.Truck.transform.Find("School_Bus3").transform.Find("BusPos1"))
						{
							moveToObject=GM.Truck.transform.Find("School_Bus3").transform.Find("BusPos0");
							
						}


						print("********************* TRUE ******************"+moveToObject.name);
					}
					else
					{
						print("********************* FALSE ******************");
						GetComponent<Animator> ().SetFloat ("Forward", 0f);
						isStudentToSchool = false;
						transform.LookAt (GM.Truck.transform);
					}
				}
			}

		}
	}
	/// <summary>
	/// Acts only when the current end collider's name contains "Stop". For levels 2 to 4, it points
	/// the follow camera at the truck, using that collider's distance and height. It also hides
	/// every child of the sibling Students object. It then restarts the truck and shows the in-game
	/// UI.
	/// </summary>
	void ResetCamValues()
	{


		if(GM.currentLevelEndCollider.name.Contains("Stop"))
		{
			print("in Reset Values");

			if(uicontroller.levelNumber==2 ||uicontroller.levelNumber==3 ||uicontroller.levelNumber==4)
			{

				GM.car_Cam.GetComponent<SmoothFollow>().target=GM.Truck.transform;

				GM.car_Cam.GetComponent<SmoothFollow>().distance=GM.currentLevelEndCollider.GetComponent<LevelEndCollision>().localDistance;
				GM.car_Cam.GetComponent<SmoothFollow>().height=GM.currentLevelEndCollider.GetComponent<LevelEndCollision>().localHeight;
				foreach(Transform child in GM.currentLevelEndCollider.transform.parent.Find("Students"))
				{
					child.gameObject.SetActive(false);
				}

			}
			GM.Truck.GetComponent<CustomTruckScript>().StartTruck();
			uicontroller.InGameUI.SetActive(true);
		}

	}
}
