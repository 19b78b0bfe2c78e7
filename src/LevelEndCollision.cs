/*
 * Runs the end-of-stage sequence when the truck drives into this trigger: the truck is stopped,
 * and three seconds later a level-specific scene plays. Objects named with "Stop" then hand
 * control back to driving. PlayEndScene branches on uicontroller.levelNumber and on substrings of
 * this object's name ("Stop", "Garage", "Park", "School"). It retargets the shared SmoothFollow
 * camera, shows hints and sets characters walking, and CheckPositionReached polls those walkers
 * until they are within 2 units of their target. At Stop objects on levels 2 to 6 and 10, the
 * camera's previous height and distance are saved into localHeight and localDistance. Then, 9.5
 * seconds later, ResumeBusAgain restores them for some levels, restarts the truck and re-enables
 * the in-game UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelEndCollision : MonoBehaviour
{
    private GameManager gameManager;
    private UIController uicontroller;
    /// <summary>
    /// Camera follow height and distance, captured in PlayEndScene's Stop branch and read back by
    /// ResumeBusAgain and ResetTruckValues to put the camera behind the truck again; outside that
    /// branch they keep whatever value they already hold.
    /// </summary>
    public float localHeight;
    public float localDistance;

    // Start is called before the first frame update
    void Start()
    {
        // Both references are looked up by object name once, so the scene must contain objects
        // named "GameManager" and "UIController" carrying those components; every later method
        // dereferences these fields.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        uicontroller = GameObject.Find("UIController").GetComponent<UIController>();
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only a collider tagged "OilTruck" ends the stage; anything else passing through is
        // ignored.
        if (other.tag == "OilTruck")
        {
            other.GetComponent<CustomTruckScript>().StopTruck();

            // PlayEndScene runs three seconds after contact, while the truck is already told to
            // stop.
            StartCoroutine(WaitForTruckStopping(3));
            // Disabling the box collider makes the trigger fire once, so the end sequence cannot
            // be started a second time.
            this.GetComponent<BoxCollider>().enabled = false;
            gameManager.currentLevelEndCollider = this.gameObject;

            (this.GetComponent("Halo") as Behaviour).enabled = false;
            // The Halo is fetched by string because it has no public type; a missing Halo or
            // missing "Cylinder" child throws here.
            this.transform.Find("Cylinder").GetComponent<MeshRenderer>().enabled = false;
        }
    }

    IEnumerator WaitForTruckStopping(int timeDelay)
    {
        yield return new WaitForSeconds(timeDelay);

        PlayEndScene();
    }

    IEnumerator StudentsInBusAnimation()
    {
        foreach (Transform child in this.transform.parent.Find("Students"))
        {
            if(child.name.Contains("Student"))
            {
                yield return new WaitForSeconds(Random.Range(0.1f, 0.6f));
                child.GetComponent<Animator>().SetFloat("Forward", 0.5f);
                child.GetComponent<CapsuleCollider>().enabled = false;
            }
           
        }
    }

    IEnumerator EnableCutScene()
    {
        print("in collider?" + uicontroller.levelNumber + "nameCollider" + this.transform.name);

        // Only levels 2 and 3 send students toward the truck here; on other levels the coroutine
        // ends at once.
        if (uicontroller.levelNumber == 2 || uicontroller.levelNumber == 3)
        {
            foreach (Transform child in this.transform.parent.Find("Students"))
            {
                if (child.name.Contains("Student"))
                {
                    // The random waits add up, so with three students waiting 0.5, 1.2 and 0.3
                    // seconds, the last one starts walking 2.0 seconds in.
                    yield return new WaitForSeconds(Random.Range(0.1f, 2f));
                    child.GetComponent<Animator>().SetFloat("Forward", 0.4f);
                    child.GetComponent<CapsuleCollider>().enabled = false;
                    child.LookAt(gameManager.Truck.transform);
                    child.GetComponent<StudentMoving>().isStudentMoving = true;
                    // The isLastStudent flag goes to the child at the final sibling index under
                    // Students, counting every child, not only those named "Student".
                    if (child.GetSiblingIndex() == this.transform.parent.Find("Students").childCount - 1)
                    {
                        child.GetComponent<StudentMoving>().isLastStudent = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Polls every 0.1 seconds by starting a fresh copy of itself until the walker is within 2
    /// world units of the destination, then decides what the walker does on arrival.
    /// </summary>
    IEnumerator CheckPositionReached(GameObject walker, GameObject destinationToReach)
    {
        yield return new WaitForSeconds(0.1f);
        if (Vector3.Distance(walker.transform.position, destinationToReach.transform.position) < 2)
        {
            // On level 10, end objects whose name lacks "Stop" only halt the walker, whatever the
            // destination; this check comes before the truck comparison.
            if ((uicontroller.levelNumber == 10 && !this.transform.name.Contains("Stop")))
            {
                walker.GetComponent<Animator>().SetFloat("Forward", 0);
                yield break;
            }

            // Reaching anything other than the truck object halts the walk animation, while
            // reaching the truck hides the walker. Levels 5, 6 and 8 pass the truck's first child,
            // so those walkers halt beside it instead of disappearing.
            if (destinationToReach != gameManager.Truck)
            {
                walker.GetComponent<Animator>().SetFloat("Forward", 0);
            }
            else
            {
                walker.SetActive(false);
            }
        }
        else
        {
            // Not there yet; the next check is started from this component, so deactivating or
            // destroying this object stops the polling.
            StartCoroutine(CheckPositionReached(walker, destinationToReach));
        }

    }

    /// <summary>
    /// Objects named with "Stop" play a scene and schedule ResumeBusAgain. The else branch, for
    /// other objects, shows the end hint box and never resumes driving.
    /// </summary>
    void PlayEndScene()
    {
        uicontroller.InGameUI.SetActive(false); // Disable in game UI .

        // Level Wise Scene Animation
        if (this.gameObject.name.Contains("Stop"))
        {
            StartCoroutine(EnableCutScene());


            // At a stop, levels 1, 7, 8 and 9 skip the camera change and hints but still reach
            // ResumeBusAgain below.
            if (uicontroller.levelNumber == 2 || uicontroller.levelNumber == 3 || uicontroller.levelNumber == 4 || uicontroller.levelNumber == 5 || uicontroller.levelNumber == 6 || uicontroller.levelNumber == 10)
            {
                // The current follow values are saved before being overwritten, so the camera can
                // later return to the truck with the same framing.
                localHeight = gameManager.car_Cam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().height;
                localDistance = gameManager.car_Cam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().distance;
                // The target is a child named by level number, for example "level5RefCamObject" on
                // level 5; a missing child throws.
                gameManager.car_Cam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target = this.transform.Find("level" + uicontroller.levelNumber + "RefCamObject").transform;
                gameManager.car_Cam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().distance = 13.7f;
                gameManager.car_Cam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().height = 10.47f;
              
                if (uicontroller.levelNumber == 4)
                {
                    // On level 4 the object's name picks the scene: a "Garage" stop sends the
                    // worker to the truck root, where CheckPositionReached hides him. A "Park"
                    // stop starts every student at once, with no delays.
                    if (this.transform.name.Contains("Garage"))
                    {
                        uicontroller.EnableTopHint("Your shift has started!");
                       
                        if (this.transform.name.Contains("Garage"))
                        {
                            this.transform.parent.Find("Worker").GetComponent<Animator>().SetFloat("Forward", 0.5f);
                            this.transform.parent.Find("Worker").LookAt(gameManager.Truck.transform);

                            StartCoroutine(CheckPositionReached(this.transform.parent.Find("Worker").gameObject, gameManager.Truck.gameObject));

                        }
                    }

                    if (this.transform.name.Contains("Park"))
                    {
                        uicontroller.EnableTopHint("Get in, your parents are waiting for you!");
                        foreach (Transform child in this.transform.parent.Find("Students"))
                        {
                            if (child.name.Contains("Student"))
                            {
                                child.GetComponent<Animator>().SetFloat("Forward", 0.4f);
                                child.GetComponent<CapsuleCollider>().enabled = false;
                                child.LookAt(gameManager.Truck.transform);

                                child.GetComponent<StudentMoving>().isStudentMoving = true;
                                if (child.GetSiblingIndex() == this.transform.parent.Find("Students").childCount - 1)
                                {
                                    child.GetComponent<StudentMoving>().isLastStudent = true;
                                }
                            }
                        }
                    }
                }
                // Level 5 - Package pickup by truck
                else if (uicontroller.levelNumber == 5 || uicontroller.levelNumber == 6)
                {
                    // Only the first child under "Parents" walks, and its destination is the
                    // truck's first child rather than the truck root.
                    this.transform.parent.Find("Parents").GetChild(0).gameObject.GetComponent<Animator>().SetFloat("Forward", 0.5f);
                    this.transform.parent.Find("Parents").GetChild(0).LookAt(gameManager.Truck.transform);

                    StartCoroutine(CheckPositionReached(this.transform.parent.Find("Parents").GetChild(0).gameObject, gameManager.Truck.transform.GetChild(0).gameObject));
                    uicontroller.EnableTopHint("Collect package from parents!");
                }
                else if (uicontroller.levelNumber == 10)
                {
                    uicontroller.EnableTopHint("Take him to the hospital!");
                    this.transform.parent.Find("Worker").GetComponent<Animator>().SetFloat("Forward", 0.5f);
                    this.transform.parent.Find("Worker").LookAt(gameManager.Truck.transform);

                    // The destination is the truck itself, and this is a Stop object, so the
                    // worker is hidden on arrival.
                    StartCoroutine(CheckPositionReached(this.transform.parent.Find("Worker").gameObject, gameManager.Truck));
                }
                else
                {
                    uicontroller.EnableTopHint("Students, Get in the bus for some great fun!");
                }

            }

            // Every stop, whatever its level, schedules ResumeBusAgain 9.5 seconds after the scene
            // starts, 12.5 seconds after the trigger.
            StartCoroutine(ResumeBusAgain(9.5f));
        }
        else
        {
            // Level 4 hides this object's radar children straight away here; at stops that happens
            // in ResumeBusAgain instead.
            if (uicontroller.levelNumber == 4)
            {
                foreach (Transform child in this.transform)
                {
                    if (child.name.Contains("radar"))
                    {
                        child.gameObject.SetActive(false);
                    }
                }
            }

            if (uicontroller.levelNumber == 2 || uicontroller.levelNumber == 3)
            {
                if (this.transform.name.Contains("School"))
                {
                    gameManager.car_Cam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target = this.transform.Find("SchoolRefPos").transform;
                    gameManager.car_Cam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().distance = 13.7f;
                    gameManager.car_Cam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().height = 10.47f;

                    if (uicontroller.levelNumber == 2)
                    {
                        uicontroller.EnableTopHint("Students, Go to school and learn something useful:)");
                    }
                    if (uicontroller.levelNumber == 3)
                    {
                        uicontroller.EnableTopHint("Go play in park, your driver will be back soon to pick you up!");
                    }

                    // Both bus doors tween open before the students are placed at the bus and
                    // walked out.
                    gameManager.Truck.transform.Find("School_Bus3").transform.Find("Door1").GetComponent<TweenPosition>().PlayForward();
                    gameManager.Truck.transform.Find("School_Bus3").transform.Find("Door2").GetComponent<TweenPosition>().PlayForward();
                    StartCoroutine(MoveStudentsToSchool());

                }
            }

            if (uicontroller.levelNumber == 5 || uicontroller.levelNumber == 6 || uicontroller.levelNumber == 7 || uicontroller.levelNumber == 8 || uicontroller.levelNumber == 9 || uicontroller.levelNumber == 10)
            {
                gameManager.car_Cam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target = this.transform.Find("level" + uicontroller.levelNumber + "RefCamObject").transform;
                gameManager.car_Cam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().distance = 13.7f;
                gameManager.car_Cam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().height = 10.47f;

                if (uicontroller.levelNumber == 8)
                {
                    this.transform.parent.Find("BossMain").GetComponent<Animator>().SetFloat("Forward", 0.5f);
                    this.transform.parent.Find("BossMain").LookAt(gameManager.Truck.transform);

                    StartCoroutine(CheckPositionReached(this.transform.parent.Find("BossMain").gameObject, gameManager.Truck.transform.GetChild(0).gameObject));
                }


                if (uicontroller.levelNumber == 10)
                {
                    // The doctor walks at Forward 1.1, faster than the 0.4 and 0.5 used elsewhere.
                    // Because this object lacks "Stop", CheckPositionReached halts him on arrival
                    // instead of hiding him.
                    this.transform.parent.Find("doctor").GetComponent<Animator>().SetFloat("Forward", 1.1f);
                    this.transform.parent.Find("doctor").LookAt(gameManager.Truck.transform);
                    StartCoroutine(CheckPositionReached(this.transform.parent.Find("doctor").gameObject, gameManager.Truck.gameObject));
                }





            }

            //Enable end hint box
            uicontroller.EndHintUI.GetComponent<TweenPosition>().PlayForward();
            // Every non-Stop end object tweens in the end hint box and enables its hint, on any
            // level.
            uicontroller.EndHintUI.GetComponent<HintTextScript>().EnableHintOnEnd();

            // Level 1 frames levelEndPoint instead, with a closer distance of 10.6 and a height of
            // 8.
            if (uicontroller.levelNumber == 1)
            {
                gameManager.car_Cam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target = uicontroller.levelEndPoint.transform;
                gameManager.car_Cam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().distance = 10.6f;
                gameManager.car_Cam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().height = 8;
            }
        }
    }

    /// <summary>
    /// Every child of Students is activated and moved to the bus's BusPos2 before its wait. Only
    /// children named "Student" are animated and given BusPos1 as moveToObject, and because the
    /// waits add up, students leave one after another.
    /// </summary>
    IEnumerator MoveStudentsToSchool()
    {
        foreach (Transform child in this.transform.parent.Find("Students"))
        {
            child.gameObject.SetActive(true);
            child.transform.position = gameManager.Truck.transform.Find("School_Bus3").transform.Find("BusPos2").transform.position;
            if (child.name.Contains("Student"))
            {
                yield return new WaitForSeconds(Random.Range(0.1f, 2f));
                child.GetComponent<Animator>().SetFloat("Forward", 0.5f);
                // Unlike the other loops, the collider is checked first, so a child without one
                // does not throw.
                if (child.GetComponent<CapsuleCollider>())
                {
                    child.GetComponent<CapsuleCollider>().enabled = false;
                }
                child.GetComponent<StudentMoving>().moveToObject = gameManager.Truck.transform.Find("School_Bus3").transform.Find("BusPos1");
                child.GetComponent<StudentMoving>().isStudentMoving = false;
                child.GetComponent<StudentMoving>().isStudentToSchool = true;
            }
        }
    }

    /// <summary>
    /// Runs after a stop's scene. It hides radar children, then, by level, restores the camera,
    /// updates radar markers, restarts the truck and shows the in-game UI.
    /// </summary>
    IEnumerator ResumeBusAgain(float timeDelay)
    {


        yield return new WaitForSeconds(timeDelay);

        foreach (Transform child in this.transform)
        {
            if (child.name.Contains("radar"))
            {
                child.gameObject.SetActive(false);
            }
        }

        // Special case for level4 where worker comes to students
        if ((uicontroller.levelNumber == 4 && this.transform.name.Contains("Garage")) || (uicontroller.levelNumber == 10))
        {
            // Only level 4 Garage stops and level 10 stops get the camera back on the truck here,
            // using the values saved in PlayEndScene.
            gameManager.car_Cam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target = gameManager.Truck.transform;
            gameManager.car_Cam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().distance = localDistance;
            gameManager.car_Cam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().height = localHeight;
        }

        if (uicontroller.levelNumber == 4 || uicontroller.levelNumber == 10)
        {
            if (this.transform.name.Contains("Park"))
            {
                uicontroller.radarPrefabFinal.SetActive(true);
            }
            else
            {
                if (uicontroller.levelNumber == 4)
                {
                    // After the level 4 garage, each child of EndPointLevel4 whose name contains
                    // "Park" gets a marker from the minimap Radar; both objects are found by name.
                    foreach (Transform child1 in GameObject.Find("EndPointLevel4").transform)
                    {
                        if (child1.name.Contains("Park"))
                        {
                            GameObject.Find("MiniMapCamera").GetComponent<Radar>().CreateNewRadarObject(child1.gameObject);
                        }
                    }
                }
            }

            if (uicontroller.levelNumber == 10)
            {
                uicontroller.radarPrefabFinal.SetActive(true);
            }

            // Levels 4 and 10 restart the truck and show the in-game UI that PlayEndScene hid.
            gameManager.Truck.GetComponent<CustomTruckScript>().StartTruck();
            uicontroller.InGameUI.SetActive(true);
        }
        else
        {
            // Level 5 End
            if (uicontroller.levelNumber == 5 || uicontroller.levelNumber == 6)
            {

                // Levels 5 and 6 show the end hint box from a stop and return early; the camera is
                // not restored here, which ResetTruckValues can do.
                uicontroller.EndHintUI.GetComponent<TweenPosition>().PlayForward();
                uicontroller.EndHintUI.GetComponent<HintTextScript>().EnableHintOnEnd();
                uicontroller.radarPrefabFinal.SetActive(true);
                gameManager.Truck.GetComponent<CustomTruckScript>().StartTruck();
                uicontroller.InGameUI.SetActive(true);
                yield break;
            }
            // Other levels, such as 2 and 3, only enable radarPrefabFinal; this coroutine neither
            // restarts the truck nor shows the in-game UI.
            uicontroller.radarPrefabFinal.SetActive(true);
        }

        print("herew2");
    }

    /// <summary>
    /// Puts the camera back on the truck with the height and distance last stored in localHeight
    /// and localDistance.
    /// </summary>
    public void ResetTruckValues()
    {
        gameManager.car_Cam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target = gameManager.Truck.transform;
        gameManager.car_Cam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().distance = localDistance;
        gameManager.car_Cam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().height = localHeight;
    }
}
