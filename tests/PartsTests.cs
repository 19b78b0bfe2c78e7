/*
 * Tests level gameplay components one at a time, each built with Make or Scenes.Make and driven by
 * Host frames and timed runs: truck stopping, forklift forks, drop zones, barriers and gates,
 * animals, background extras, logs, timed buttons, minimap fog and an object pool. Trigger events
 * are sent with Enter or SendMessage, so the objects involved only need the right tag and a
 * collider. Delays are checked just before and just after the expected moment.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class PartsTests : GameTest
{
    /// <summary>
    /// Gives the object a tag and a BoxCollider so it can be passed to trigger handlers as a
    /// Collider; the scripts under test react to the tag.
    /// </summary>
    static GameObject Tagged(string name, string tag)
    {
        var go = Scenes.Make(name);
        go.tag = tag;
        go.AddComponent<BoxCollider>();
        return go;
    }

    [Fact]
    public void Truck_StopFreezesAfterDragThenStartRestoresPower_TrailerFollows()
    {
        // The truck gets no reference to this trailer, yet the checks below show it drives the
        // trailer's Rigidbody and Animator.
        var trailer = Scenes.Make("AnimalTrailer(Clone)");
        trailer.AddComponent<Rigidbody>();
        trailer.AddComponent<Animator>();
        var truck = Make<CustomTruckScript>("Truck", t =>
        {
            t.gameObject.AddComponent<Rigidbody>().drag = 0.5f;
            Scenes.Make("Engine", t.gameObject).AddComponent<GasMotor>().power = 80;
            t.gm = Scenes.Make("GameManager").AddComponent<GameManager>();
        });
        Host.Frame();
        var body = truck.GetComponent<Rigidbody>();
        // Stopping sets motor power to 0 and raises drag to 2. By 1.6 s the body is frozen and
        // kinematic with drag back at 0.5, and the trailer is kinematic too.
        truck.StopTruck();
        Assert.Equal(0f, Find("Engine").GetComponent<GasMotor>().power);
        Assert.Equal(2f, body.drag);
        Host.Run(1.6f);
        Assert.Equal(RigidbodyConstraints.FreezeAll, body.constraints);
        Assert.True(body.isKinematic);
        Assert.Equal(0.5f, body.drag);
        Assert.True(trailer.GetComponent<Rigidbody>().isKinematic);
        // StartTruck restores the power of 80 and unfreezes both bodies; the door methods set and
        // clear TruckDoorOpen on the trailer's Animator.
        truck.StartTruck();
        Assert.Equal(80f, Find("Engine").GetComponent<GasMotor>().power);
        Assert.Equal(RigidbodyConstraints.None, body.constraints);
        Assert.False(body.isKinematic);
        Assert.False(trailer.GetComponent<Rigidbody>().isKinematic);
        truck.TrailerDoorOpen();
        Assert.True(trailer.GetComponent<Animator>().GetBool("TruckDoorOpen"));
        truck.TrailerDoorClose();
        Assert.False(trailer.GetComponent<Animator>().GetBool("TruckDoorOpen"));
    }

    static ForkliftForks Forklift()
    {
        // The left fork starts at x -0.18 and the right at 0.42; fork sounds are played through
        // the UIController's AudioSource.
        var forks = Make<ForkliftForks>("Forks", f =>
        {
            Scenes.Make("UIController").AddComponent<AudioSource>();
            Find("UIController").AddComponent<UIController>();
            Scenes.Make("LeftFork", f.gameObject).transform.localPosition = new Vector3(-0.18f, 0, 0);
            Scenes.Make("RightFork", f.gameObject).transform.localPosition = new Vector3(0.42f, 0, 0);
            f.verticalScroll = Scenes.Make("Vertical").AddComponent<Scrollbar>();
            f.horizontalScroll = Scenes.Make("Horizontal").AddComponent<Scrollbar>();
        });
        Host.Frame();
        return forks;
    }

    [Fact]
    public void Forklift_ScrollsMoveForksWithSounds_ANewValueCancelsTheLastMove()
    {
        var forks = Forklift();
        // A value of 1 starts a lift: after 1 s the forks are 0.4 to 0.6 up and the lifting sound
        // has played. Changing to 0.5 during the move replaces that target; 6 s later they rest
        // near 1.72 and the last sound played is the stop sound.
        forks.verticalScroll.value = 1;
        forks.OnVerticalScroll();
        Host.Run(1);
        Assert.InRange(forks.transform.localPosition.y, 0.4f, 0.6f);
        Assert.Contains("Audio/ForkliftLifting", Find("UIController").GetComponent<AudioSource>().played);
        forks.verticalScroll.value = 0.5f;
        forks.OnVerticalScroll();
        Host.Run(6);
        Assert.Equal(1.72f, forks.transform.localPosition.y, 1);
        Assert.Equal("Audio/ForkliftStop", Find("UIController").GetComponent<AudioSource>().played[^1]);

        // A horizontal value of 1 spreads the forks by the same amount each way: the right goes
        // from 0.42 to about 0.745 and the left from -0.18 to about -0.505, 0.325 each.
        forks.horizontalScroll.value = 1;
        forks.OnHorizontalScroll();
        Host.Run(1);
        Assert.InRange(Find("RightFork").transform.localPosition.x, 0.735f, 0.755f);
        Assert.InRange(Find("LeftFork").transform.localPosition.x, -0.515f, -0.495f);
    }

    [Theory]
    [InlineData("Trailer", 1.81f)]
    [InlineData("OilTruck", 2.19999f)]
    public void Forklift_HeldAboveTheFloorWhileInsideATrailerOrOilTruck(string tag, float floor)
    {
        var forks = Forklift();
        // The forks are raised fully, then lowered to 0 while overlapping a Trailer or OilTruck
        // load; they stop at that tag's floor, 1.81 or 2.19999, checked to four places.
        forks.verticalScroll.value = 1;
        forks.OnVerticalScroll();
        Host.Run(6);
        var load = Tagged("Load", tag);
        Enter(forks.gameObject, load);
        forks.verticalScroll.value = 0;
        forks.OnVerticalScroll();
        Host.Run(6);
        Assert.Equal(floor, forks.transform.localPosition.y, 4);
        // After leaving the load, scrolling again with the value still 0 lets the forks down to
        // about 0.7.
        forks.gameObject.SendMessage("OnTriggerExit", load.GetComponent<Collider>());
        forks.OnVerticalScroll();
        Host.Run(6);
        Assert.Equal(0.7f, forks.transform.localPosition.y, 1);
    }

    [Fact]
    public void DropLocation_CountsTaggedObjects_CompletesAfterTwoSeconds_ObjectivesThreshold()
    {
        var gm = Level(1);
        var drop = Make<DropLocationScript>("Drop", d =>
        {
            // goalNumberObjects = 2 needs two ObjectToPick entries, and the threshold of 1 is
            // compared with the GameManager's completed objective count.
            d.goalNumberObjects = 2;
            d.gameManagerObjectiveNumberToInvokeCertainEvents = 1;
        });
        Host.Frame();
        int first = 0, second = 0, done = 0, objectives = 0;
        drop.Object1EnteredEvents.AddListener(() => first++);
        drop.Object2EnteredEvents.AddListener(() => second++);
        drop.ConditionFullfilledEvents.AddListener(() => done++);
        drop.ConditionFullfilledEvents.AddListener(gm.ObjectiveDone);
        drop.GameManagerObjectivesFulfilledEvents.AddListener(() => objectives++);
        var box = Tagged("Box", "ObjectToPick");
        // An untagged object fires nothing; the first box fires Object1EnteredEvents and plays the
        // success sound.
        Enter(drop.gameObject, Tagged("Rock", "Untagged"));
        Assert.Equal(0, first);
        Enter(drop.gameObject, box);
        Assert.Equal(1, first);
        Assert.Contains("Audio/success", UI.GetComponent<AudioSource>().played);
        // Leaving and entering again with the same box fires Object1EnteredEvents again, so
        // leaving lowers the count.
        drop.gameObject.SendMessage("OnTriggerExit", box.GetComponent<Collider>());
        Enter(drop.gameObject, box);
        Assert.Equal(2, first);
        Enter(drop.gameObject, Tagged("Box2", "ObjectToPick"));
        Assert.Equal(1, second);
        // Completion fires 2 s after the second entry, not by 1.9 s and once by 2.1 s. Its
        // ObjectiveDone listener raises noOfObjectivesDone to 1, which meets the threshold, so
        // GameManagerObjectivesFulfilledEvents fires once.
        Host.Run(1.9f);
        Assert.Equal(0, done);
        Host.Run(0.2f);
        Assert.Equal(1, done);
        Assert.Equal(1, gm.noOfObjectivesDone);
        Assert.Equal(1, objectives);
    }

    [Fact]
    public void DropLocation_ObjectivesEventsWaitForTheirThreshold()
    {
        Level(1);
        // Nothing here calls ObjectiveDone and no threshold is set, so the objectives event stays
        // silent even 2.1 s after the single goal object enters.
        var drop = Make<DropLocationScript>("Drop", d => d.goalNumberObjects = 1);
        Host.Frame();
        int objectives = 0;
        drop.GameManagerObjectivesFulfilledEvents.AddListener(() => objectives++);
        Enter(drop.gameObject, Tagged("Box", "ObjectToPick"));
        Host.Run(2.1f);
        Assert.Equal(0, objectives);
    }

    [Fact]
    public void Barriers_OilTruckOpensThemAndTheyCloseAgain_GateSlidesItsParentOnce()
    {
        var arm = Scenes.Make("Arm");
        // The arm's tween turns it to z 90. A Player-tagged car leaves it shut, an OilTruck opens
        // it within 1.1 s, and about 9 s later it is back at 0.
        arm.AddComponent<TweenRotation>().to = new Vector3(0, 0, 90);
        var barrier = Make<BarrierOpenScript>("Barrier", b => b.barriers = new[] { arm });
        Enter(barrier.gameObject, Tagged("Car", "Player"));
        Host.Run(1.1f);
        Assert.Equal(0f, arm.transform.eulerAngles.z);
        Enter(barrier.gameObject, Tagged("Truck", "OilTruck"));
        Host.Run(1.1f);
        Assert.Equal(90f, arm.transform.eulerAngles.z);
        Host.Run(9);
        Assert.Equal(0f, arm.transform.eulerAngles.z);

        var frame = Scenes.Make("GateFrame");
        frame.AddComponent<TweenPosition>().to = new Vector3(5, 0, 0);
        // A gate whose parent has a position tween: after the truck enters, its collider is still
        // on at 0.1 s and off by 1.3 s, and the parent has slid to x 5.
        var gate = Make<BarrierOpenScript>("Gate", g => g.transform.parent = frame.transform);
        gate.gameObject.AddComponent<BoxCollider>();
        Enter(gate.gameObject, Find("Truck"));
        Host.Run(0.1f);
        Assert.True(gate.GetComponent<BoxCollider>().enabled);
        Host.Run(1.2f);
        Assert.False(gate.GetComponent<BoxCollider>().enabled);
        Assert.Equal(5f, frame.transform.localPosition.x);
    }

    [Fact]
    public void Animals_ControlPassesOn_AttachToTrailer_DogBarks()
    {
        // Builds an animal whose character, user control and physics are on only when it is
        // controlled.
        GameObject Animal(string name, bool controlled)
        {
            var animal = Scenes.Make(name);
            animal.AddComponent<ThirdPersonCharacter>().enabled = controlled;
            animal.AddComponent<ThirdPersonUserControl>().enabled = controlled;
            animal.AddComponent<Rigidbody>().isKinematic = !controlled;
            return animal;
        }
        MoveToNextAnimal sheep = null;
        // The sheep is controlled and names the uncontrolled goat as the next animal; the goat's
        // own MoveToNextAnimal has no next animal set.
        Host.Build(() =>
        {
            Scenes.Make("FreeLookCameraRig").AddComponent<FreeLookCam>();
            sheep = Animal("Sheep", true).AddComponent<MoveToNextAnimal>();
            sheep.hasAnimalAfter = true;
            sheep.animalToSwitchTo = Animal("Goat", false);
            sheep.animalToSwitchTo.AddComponent<MoveToNextAnimal>();
        });
        var rig = Find("FreeLookCameraRig").GetComponent<FreeLookCam>();
        Host.Frame();
        // Switching returns true, points the camera rig at the goat, turns off the sheep's input
        // and turns on the goat's character and physics. From the goat, with no next animal, the
        // call returns false.
        Assert.True(sheep.ChangeAnimal());
        Assert.Equal(Find("Goat").transform, rig.target);
        Assert.False(sheep.GetComponent<ThirdPersonUserControl>().enabled);
        Assert.True(Find("Goat").GetComponent<ThirdPersonCharacter>().enabled);
        Assert.False(Find("Goat").GetComponent<Rigidbody>().isKinematic);
        Assert.False(Find("Goat").GetComponent<MoveToNextAnimal>().ChangeAnimal());
        Assert.False(Find("Goat").GetComponent<ThirdPersonUserControl>().enabled);

        // The trailer sits at x 10, and Attach parents the cow to it at x 10; an object named
        // ObjectWaypoint ends at local z -1 with an x rotation of -90.
        var trailer = Scenes.Make("AnimalTrailer(Clone)", null, true, 10);
        var cow = Scenes.Make("Cow").AddComponent<AttachToTrailer>();
        cow.Attach();
        Assert.Equal(trailer.transform, cow.transform.parent);
        Assert.Equal(10f, cow.transform.position.x);
        var waypoint = Scenes.Make("ObjectWaypoint").AddComponent<AttachToTrailer>();
        waypoint.Attach();
        Assert.Equal(-1f, waypoint.transform.localPosition.z);
        Assert.Equal(-90f, waypoint.transform.localRotation.eulerAngles.x);

        var dog = Scenes.Make("Dog");
        dog.AddComponent<Rigidbody>();
        dog.AddComponent<Animator>().SetFloat("Forward", 1);
        Scenes.Make("_NPC_", dog);
        var bark = dog.AddComponent<DogBarkScript>();
        // Barking stops the dog with a kinematic body, Forward at 0 and bark_d set;
        // HideMinimapSprite hides the _NPC_ child.
        bark.StartBarking();
        Assert.True(dog.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(0f, dog.GetComponent<Animator>().GetFloat("Forward"));
        Assert.True(dog.GetComponent<Animator>().GetBool("bark_d"));
        bark.HideMinimapSprite();
        Assert.False(Find("_NPC_").activeSelf);
    }

    [Fact]
    public void Extras_FlagsSetAtStart_WalkersLoopTheirWaypointsAndStopNearThePlayer()
    {
        // The walkingStart and hitting1 flags become the Walking and Hitting 1 animator bools on
        // the first frame, and Sitting stays false.
        var extra = Make<ExtrasScript>("Extra", e =>
        {
            e.gameObject.AddComponent<Animator>();
            e.walkingStart = true;
            e.hitting1 = true;
        });
        var walker = Make<ExtraStudentsWalking>("Walker", w =>
        {
            w.gameObject.AddComponent<Animator>();
            w.gameObject.AddComponent<NavMeshAgent>();
            // With waypoints at x 1 and 2 the agent first heads to x 1; each Waypoint-tagged
            // trigger moves it to the next one, wrapping from the last back to the first.
            w.waypoints = new[] { Scenes.Make("W0", null, true, 1).transform, Scenes.Make("W1", null, true, 2).transform };
        });
        Host.Frame();
        var animator = extra.GetComponent<Animator>();
        Assert.True(animator.GetBool("Walking"));
        Assert.True(animator.GetBool("Hitting 1"));
        Assert.False(animator.GetBool("Sitting"));
        var agent = walker.GetComponent<NavMeshAgent>();
        Assert.Equal(1f, agent.destination.x);
        var point = Tagged("Point", "Waypoint");
        Enter(walker.gameObject, point);
        Host.Frame();
        Assert.Equal(2f, agent.destination.x);
        Enter(walker.gameObject, point);
        Host.Frame();
        Assert.Equal(1f, agent.destination.x);
        // A Player entering stops the walking animation, and the Player leaving starts it again.
        var player = Tagged("Player", "Player");
        Enter(walker.gameObject, player);
        Assert.False(walker.GetComponent<Animator>().GetBool("Walking"));
        walker.gameObject.SendMessage("OnTriggerExit", player.GetComponent<Collider>());
        Assert.True(walker.GetComponent<Animator>().GetBool("Walking"));
    }

    [Fact]
    public void Logs_PickableUsesBoxColliders_MovableUsesSpheresAndKeepsTheLastBox()
    {
        var log = Scenes.Make("Log");
        var boxes = new[] { log.AddComponent<BoxCollider>(), log.AddComponent<BoxCollider>() };
        var sphere = log.AddComponent<SphereCollider>();
        var logs = log.AddComponent<MakeLogsPickable>();
        // Movable turns off every box collider but the last and turns on the sphere; pickable
        // turns the boxes back on and the sphere off.
        logs.MakeLogMovable();
        Assert.False(boxes[0].enabled);
        Assert.True(boxes[1].enabled);
        Assert.True(sphere.enabled);
        logs.MakeLogPickable();
        Assert.True(boxes[0].enabled);
        Assert.False(sphere.enabled);
    }

    [Fact]
    public void HideForSeconds_LocksTheButtonForItsSeconds()
    {
        var hide = Make<HideForSecondsScript>("Nitro", h => h.gameObject.AddComponent<Button>());
        // With no seconds set here, the button stays locked until a point between 2.9 and 3.1 s
        // after the call.
        hide.HideObjectCaller();
        Host.Run(2.9f);
        Assert.False(hide.GetComponent<Button>().interactable);
        Host.Run(0.2f);
        Assert.True(hide.GetComponent<Button>().interactable);
    }

    [Fact]
    public void DisableFog_FogOffWhileItsCameraRendersThenBackToTheFlag()
    {
        var fog = Make<DisableFog>("MiniMap", f => f.doWeHaveFogInScene = true);
        // Fog is forced off while this camera renders, then set to doWeHaveFogInScene afterwards,
        // not back to its earlier value.
        RenderSettings.fog = true;
        fog.gameObject.SendMessage("OnPreRender");
        Assert.False(RenderSettings.fog);
        fog.gameObject.SendMessage("OnPostRender");
        Assert.True(RenderSettings.fog);
        fog.doWeHaveFogInScene = false;
        fog.gameObject.SendMessage("OnPostRender");
        Assert.False(RenderSettings.fog);
    }

    [Fact]
    public void Pool_HandsOutInactiveCopies_NullWhenAllAreOut_HandsOutARebuiltSlotAtOnce()
    {
        var coin = Scenes.Make("Coin");
        Scenes.Make("Sparkle", coin);
        var pool = Scenes.Make("Pool").AddComponent<Pool>();
        // Two inactive copies are made. Each GetObject hands out one active clone with its
        // children, and returns null once both are out.
        pool.CreatePool(coin, 2);
        var first = pool.GetObject();
        Assert.Equal("Coin(Clone)", first.name);
        Assert.True(first.activeSelf);
        Assert.NotNull(first.transform.Find("Sparkle"));
        var second = pool.GetObject();
        Assert.NotSame(first, second);
        // == goes through Unity's object equality, which also treats destroyed objects as null.
        Assert.True(pool.GetObject() == null);
        // Destroying a copy that was handed out frees its slot: the next call returns a new active
        // object at once, and after that the pool is empty again.
        Object.Destroy(first);
        var rebuilt = pool.GetObject();
        Assert.True(rebuilt.activeSelf);
        Assert.NotSame(first, rebuilt);
        Assert.True(pool.GetObject() == null);
    }
}
