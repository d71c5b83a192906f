/*
 * Exercises the in-level trigger scripts by building a player, props and tagged colliders, then
 * delivering OnTriggerEnter, OnTriggerStay and OnTriggerExit through SendMessage rather than
 * physics. Between messages, Engine time is advanced by whole frames or by seconds. The
 * constructor builds a GameManager and UIController through SceneTest.Level, and xUnit creates a
 * new class instance for each test, so the mission and game-over counts read from gm start fresh
 * every time. The remaining tests time self-destroying, blinking, shaking, color-switching and
 * persistent components against exact second boundaries.
 */
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MissionTests : SceneTest
{
    GameManager gm;
    UIController ui;

    public MissionTests()
    {
        gm = Level(out ui);
    }

    // The player's trigger, a child of the player that holds the controller and hit points.
    static PickObjects Player()
    {
        // PickObjects sits on a child, so the asserts reach FPSPlayer and vTopDownController
        // through GetComponentInParent. The two buttons start inactive, and FireBar starts half
        // full so that a reset to 0 can be seen.
        FPSPlayer player = Make<FPSPlayer>("Player");
        player.gameObject.AddComponent<vTopDownController>();
        PickObjects pick = Child(player, "PickTrigger").AddComponent<PickObjects>();
        pick.CarBTN = Make<Button>("CarBTN", false);
        pick.FireBtn = Make<Button>("FireBtn", false);
        pick.FireBar = Make<Image>("FireBar").gameObject;
        pick.FireBar.GetComponent<Image>().fillAmount = 0.5f;
        return pick;
    }

    [Fact]
    public void PlayerTriggersShowButtonsFireMissionsAndTalkToThePolice()
    {
        PickObjects pick = Player();
        // Listeners are attached before the first frame, so each mission and talk count starts at
        // zero.
        System.Func<int> one = Counter(pick.Mission_One), two = Counter(pick.Mission_Two), talk = Counter(pick.Talk);
        Engine.Run(Engine.FrameTime);

        // A single stay message in fire is expected to cost hit points at once, with no delay
        // first.
        pick.gameObject.SendMessage("OnTriggerStay", Body("Flames", "Fire"));
        Assert.Equal(95, pick.GetComponentInParent<FPSPlayer>().hitPoints);
        Collider box = Body("Box", "Cube");
        pick.gameObject.SendMessage("OnTriggerEnter", box);
        Assert.True(pick.CarBTN.gameObject.activeSelf);
        Assert.Same(box.gameObject, pick.CurrentBox);
        Collider bonfire = Body("Bonfire", "Bonfire");
        pick.gameObject.SendMessage("OnTriggerEnter", bonfire);
        Assert.True(pick.FireBtn.gameObject.activeSelf);
        // Leaving the bonfire is expected to hide both the button and the bar and empty the bar.
        pick.gameObject.SendMessage("OnTriggerExit", bonfire);
        Assert.False(pick.FireBtn.gameObject.activeSelf || pick.FireBar.activeSelf);
        Assert.Equal(0, pick.FireBar.GetComponent<Image>().fillAmount);
        // Each of the two final points fires only its own mission event, once.
        pick.gameObject.SendMessage("OnTriggerEnter", Body("Gate", "FinalPoint"));
        pick.gameObject.SendMessage("OnTriggerEnter", Body("Yard", "FinalPoint2"));
        Assert.Equal(new[] { 1, 1 }, new[] { one(), two() });

        Collider police = Body("Officer", "Police");
        police.gameObject.AddComponent<Animator>();
        // The player stands at the origin and the officer at (10, 5, 0). The expected yaw of 270
        // faces the officer back along -x, and the expected pitch of 0 shows that the height
        // difference is ignored when turning to talk.
        police.transform.position = new Vector3(10, 5, 0);
        pick.gameObject.SendMessage("OnTriggerEnter", police);
        Assert.True(police.GetComponent<Animator>().GetBool("InfTalk"));
        Assert.Equal(270, police.transform.eulerAngles.y, 2);
        Assert.Equal(0, police.transform.eulerAngles.x, 2);
        Assert.True(pick.GetComponentInParent<vTopDownController>().LockMovement);
        Assert.Equal(1, talk());

        // Leaving a Death trigger is expected to add one to GameOverScore.
        pick.gameObject.SendMessage("OnTriggerExit", Body("Cliff", "Death"));
        Assert.Equal(1, gm.GameOverScore);
    }

    [Fact]
    public void FireCostsHitPointsOncePerTwoSecondsWhileThePlayerStays()
    {
        PickObjects pick = Player();
        Collider fire = Body("Flames", "Fire");
        Engine.Run(Engine.FrameTime);
        // A stay message arrives every frame for 150 frames. Ending at 90, against 95 after one
        // stay, means exactly two 5-point hits landed.
        for (int frame = 0; frame < 150; frame++)
        {
            pick.gameObject.SendMessage("OnTriggerStay", fire);
            Engine.Run(Engine.FrameTime);
        }
        Assert.Equal(90, pick.GetComponentInParent<FPSPlayer>().hitPoints);
    }

    [Fact]
    public void EachDropWarehouseAndThiefCountsOnce()
    {
        // The kit is tagged Cube with a Rigidbody and rotated to (30, 45, 10). A drop is expected
        // to make it kinematic and keep only the 45 yaw.
        FirstAidDeliver aid = Make<FirstAidDeliver>("FirstAid");
        aid.tag = "Cube";
        aid.gameObject.AddComponent<Rigidbody>();
        aid.transform.eulerAngles = new Vector3(30, 45, 10);
        Collider drop = Body("DropPoint", "CubeDrop");
        drop.gameObject.AddComponent<bl_MiniMapItem>();
        System.Func<int> dropped = Counter(aid.Cube_Drop);
        DummyCharacter dummy = Make<DummyCharacter>("Dummy");
        Collider warehouse = Body("Warehouse", "Warehouse");
        GameOver gate = Make<GameOver>("CopTrigger");
        gate.tag = "Respawn";
        Collider thief = Body("Thief", "Thief");
        Engine.Run(Engine.FrameTime);

        // Each trigger is sent twice, but the asserts expect the first delivery to clear every tag
        // involved and disable the objects, so every count stays at one.
        for (int time = 0; time < 2; time++)
        {
            aid.gameObject.SendMessage("OnTriggerEnter", drop);
            dummy.gameObject.SendMessage("OnTriggerEnter", warehouse);
            gate.gameObject.SendMessage("OnTriggerEnter", thief);
        }
        Assert.True(aid.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(0, aid.transform.eulerAngles.x, 2);
        Assert.Equal(45, aid.transform.eulerAngles.y, 2);
        Assert.Equal(0, aid.transform.eulerAngles.z, 2);
        Assert.Equal(new[] { "Untagged", "Untagged", "Untagged", "Untagged" }, new[] { aid.tag, drop.tag, gate.tag, thief.tag });
        // Unity overloads == so that a destroyed component compares equal to null.
        Assert.True(drop.GetComponent<bl_MiniMapItem>() == null);
        Assert.False(aid.enabled || drop.gameObject.activeSelf || dummy.gameObject.activeSelf);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { dropped(), gm.MissionsCompleted, gm.GameOverScore });
    }

    [Fact]
    public void CameraShakeMovesTheCameraWithinItsAmountThenPutsItBack()
    {
        // The camera starts inactive so its duration and decrease factor are set before it runs.
        // Each frame the offset must stay within shakeAmount, and once time passes the shake it
        // must return exactly to its start.
        CameraShake shake = Make<CameraShake>("Camera", false);
        Vector3 start = new Vector3(1, 2, 3);
        shake.transform.localPosition = start;
        shake.shakeDuration = 0.5f;
        shake.decreaseFactor = 2;
        shake.gameObject.SetActive(true);
        bool moved = false;
        for (int frame = 0; frame < 12; frame++)
        {
            Engine.Run(Engine.FrameTime);
            float offset = Vector3.Distance(start, shake.transform.localPosition);
            Assert.True(offset <= shake.shakeAmount);
            moved |= offset > 0;
        }
        Assert.True(moved);
        Engine.Run(0.04f);
        Assert.Equal(start, shake.transform.localPosition);
    }

    [Fact]
    public void LogoKeepsSwitchingBetweenWhiteAndBlack()
    {
        LogoAnimation logo = Make<LogoAnimation>("Logo");
        logo.MaterialUse = new Material();
        int switches = 0;
        Engine.Run(Engine.FrameTime);
        Color last = logo.MaterialUse.GetColor("_Color");
        // Over 3000 frames the color must only ever be pure white or pure black, changing more
        // than four times.
        for (int frame = 0; frame < 3000; frame++)
        {
            Engine.Run(Engine.FrameTime);
            Color now = logo.MaterialUse.GetColor("_Color");
            Assert.True(now.Equals(Color.white) || now.Equals(Color.black));
            switches += now.Equals(last) ? 0 : 1;
            last = now;
        }
        Assert.True(switches > 4);
    }

    [Fact]
    public void DisableMeBlinksItsImageUntilItIsDisabled()
    {
        Image image = Make<Image>("Blink", false);
        image.gameObject.AddComponent<DisableMe>();
        image.gameObject.SetActive(true);
        // After activation the image is on until about 0.5 s, off until about 1.5 s, then on again
        // only briefly. Once the object is deactivated it stays off.
        Engine.Run(0.48f);
        Assert.True(image.enabled);
        Engine.Run(Engine.FrameTime);
        Assert.False(image.enabled);
        Engine.Run(0.98f);
        Assert.False(image.enabled);
        Engine.Run(Engine.FrameTime);
        Assert.True(image.enabled);
        Engine.Run(0.06f);
        Assert.False(image.enabled);

        image.gameObject.SetActive(false);
        Engine.Run(2);
        Assert.False(image.enabled);
    }

    [Fact]
    public void CubeDestroyAndDestroyItemRemoveTheirObjectsAfterTheirWaits()
    {
        CubeDestroy cube = Make<CubeDestroy>("Cube");
        DestroyItem item = Make<DestroyItem>("Item");
        Engine.Run(Engine.FrameTime);
        // The cube must still exist at 2.9 s after its first frame and be gone by 3.0 s; the item
        // must exist at 7.9 s and be gone by 8.0 s.
        Engine.Run(2.9f);
        Assert.False(cube == null);
        Engine.Run(0.1f);
        Assert.True(cube == null);
        Engine.Run(4.9f);
        Assert.False(item == null);
        Engine.Run(0.1f);
        Assert.True(item == null);
    }

    [Fact]
    public void DonotDestroyKeepsTheFirstInstanceThroughASceneLoad()
    {
        DonotDestroy first = Make<DonotDestroy>("Music");
        Engine.Run(Engine.FrameTime);
        // The first Music object survives a scene load, and a second one made afterwards is
        // destroyed within a frame. The survivor is removed by hand at the end, since it would
        // otherwise also outlast the scene load in the next test's setup.
        SceneManager.LoadScene("Other");
        Engine.Run(Engine.FrameTime);
        DonotDestroy copy = Make<DonotDestroy>("Music");
        Engine.Run(Engine.FrameTime);
        Assert.False(first == null);
        Assert.True(copy == null);
        Object.DestroyImmediate(first.gameObject);
    }
}
