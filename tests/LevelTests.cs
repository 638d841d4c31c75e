/*
 * Each test starts on a fresh level from Program.Start and finds the cat again by its Player tag.
 * It moves the cat with Teleport or with typed commands such as "right 20", "wait 1" and "click
 * Continue". Frame counts in those commands turn into distances and times at 0.02 s a frame. The
 * tests then read back positions, alive flags and box texts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays the example's level with the commands a player types, one test for each part of the game.
/// </summary>
public class LevelTests
{
    /// <summary>
    /// Restart looks this up again, so it always refers to the current level's cat.
    /// </summary>
    private GameObject cat;

    public LevelTests()
    {
        // xUnit makes a new instance for each test, so every test begins on a newly built level.
        Restart();
    }

    private CatController Cat => cat.GetComponent<CatController>();

    private void Restart()
    {
        Program.Start();
        // The static flag survives Program.Start, so a dialog left open by an earlier test would
        // block new ones.
        DialogManager.dialogIsDisplayed = false;
        cat = GameObject.FindGameObjectWithTag("Player");
    }

    private static void Play(params string[] commands)
    {
        foreach (string command in commands)
            Program.Play(command);
    }

    private void Teleport(float x, float y = 0.5f)
    {
        cat.transform.position = new Vector3(x, y);
    }

    private static Transform Find(string name) => GameObject.Find(name).transform;

    private static string Text(string box) => GameObject.Find(box).GetComponent<Text>().text;

    private static bool Open(string box) => GameObject.Find(box).GetComponent<Animator>().GetBool("IsOpen");

    [Fact]
    public void CatRunsBothWaysTurningToFaceItsWay()
    {
        Play("right 20");
        // 20 frames give x ≈ 2, so the cat runs about 5 units a second. The 40 frames left then
        // take it from 2 to −2.
        Assert.Equal(2, cat.transform.position.x, 1);
        Assert.True(Cat.IsFacingRight());
        Play("left 40");
        Assert.Equal(-2, cat.transform.position.x, 1);
        Assert.Equal(-1, cat.transform.localScale.x);
    }

    [Fact]
    public void SpaceJumpsWhileGroundedNotInMidAir()
    {
        Rigidbody2D body = cat.GetComponent<Rigidbody2D>();
        // "jump" presses Space for the next frame only, and "wait 1" runs that frame.
        Play("jump", "wait 1");
        Assert.True(body.velocity.y > 5);
        Play("wait 10");
        float rising = body.velocity.y;
        // After 10 frames in the air, a second press adds no speed, so velocity.y has kept
        // falling.
        Play("jump", "wait 1");
        Assert.True(body.velocity.y < rising);
    }

    [Fact]
    public void CatKeepsSlidingOnIceAfterTheKeyIsLetGoAndStopsOnGround()
    {
        Play("right 10", "wait 10");
        Assert.Equal(1, cat.transform.position.x, 1);
        Play("right 40");
        float letGo = cat.transform.position.x;
        Play("wait 10");
        // The cat keeps moving more than half a unit in the 10 frames after the key is let go.
        Assert.True(cat.transform.position.x > letGo + 0.5f);
    }

    [Fact]
    public void CameraFollowsAndHoldingDownLowersItByAtMost3()
    {
        Transform camera = Find("Main Camera");
        Play("right 20");
        Assert.Equal(cat.transform.position.x, camera.position.x);
        // After 60 frames (1.2 s) of holding down, the camera sits about 3 below the cat. One
        // frame after release it is back at the cat's height.
        Play("down 60");
        Assert.InRange(cat.transform.position.y - camera.position.y, 2.9f, 3.1f);
        Play("wait 1");
        Assert.Equal(cat.transform.position.y, camera.position.y);
    }

    [Fact]
    public void CatInADeadlyPitDiesFallsThroughWithTheCameraStillAndTheLevelRestarts3sLater()
    {
        Transform camera = Find("Main Camera");
        Teleport(42);
        Play("wait 60");
        Assert.False(Cat.IsAlive());
        // A negative y scale is the dead cat turned upside down.
        Assert.True(cat.transform.localScale.y < 0);
        Vector3 seen = camera.position;
        float y = cat.transform.position.y;
        Play("wait 30");
        Assert.True(cat.transform.position.y < y - 1);
        Assert.Equal(seen, camera.position);
        // The 150 frames waited after death was seen make 3 s. The Player is looked up again by
        // tag because the restarted level has a new cat.
        Play("wait 120");
        Assert.Equal(new Vector3(0, 0.5f), GameObject.FindGameObjectWithTag("Player").transform.position);
    }

    [Fact]
    public void PlatformWaitsGoesAndComesBackCarryingTheCat()
    {
        Transform platform = Find("Platform");
        Teleport(32);
        Play("wait 40");
        // After 40 frames the platform is still at its starting x of 33.5. The next 200 frames
        // take it to 40.5, and the 200 after bring it back with the cat 1.5 to its left.
        Assert.Equal(33.5f, platform.position.x);
        Play("wait 200");
        Assert.Equal(40.5f, platform.position.x);
        Play("wait 200");
        Assert.True(platform.position.x < 40);
        Assert.Equal(platform.position.x - 1.5f, cat.transform.position.x, 2);
    }

    [Fact]
    public void AlienPatrolsBetweenItsPointsCarriedWithThePlatform()
    {
        Transform alien = Find("Alien"), platform = Find("Platform");
        List<float> offsets = new List<float>();
        // Over 400 frames (8 s), the alien's x relative to the platform stays between 1 and 2.5,
        // so its patrol points ride with the platform.
        for (int i = 0; i < 400; i++)
        {
            Play("wait 1");
            offsets.Add(alien.position.x - platform.position.x);
        }
        Assert.Equal(1, offsets.Min(), 2);
        Assert.Equal(2.5, offsets.Max(), 2);
    }

    [Fact]
    public void AlienTalksOnceWhenTheCatIsNearAndItsDoorOpensAtTheEnd()
    {
        GameObject door = GameObject.Find("Door");
        Play("click Sign");
        Teleport(32);
        // The sign's two sentences are clicked through first, and the door is still there
        // afterwards. The alien's greeting shows within the next 250 frames.
        Play("wait 30", "click Continue", "click Continue");
        Assert.True(door.activeSelf);
        Play("wait 250");
        Assert.Equal("Greetings, little cat.", Text("DialogBox"));
        Play("click Continue", "click Continue");
        Assert.False(door.activeSelf);
        // Another 400 frames without the box reopening show the alien talks only once.
        for (int i = 0; i < 40; i++)
        {
            Play("wait 10");
            Assert.False(Open("DialogBox"));
        }
    }

    [Fact]
    public void SignOpensItsDialogAndContinueGoesThroughItThenCloses()
    {
        // 30 frames cover the 26 letters of the first sentence at one letter a frame.
        Play("click Sign", "wait 30");
        Assert.Equal("Ice ahead, mind your paws.", Text("DialogBox"));
        Play("click Continue", "wait 30");
        Assert.Equal("Beware of what hangs above.", Text("DialogBox"));
        Play("click Continue");
        Assert.False(Open("DialogBox"));
    }

    [Fact]
    public void WalkerWaitsForTheCatThenRunsLeftAndTheFlyerChasesIt()
    {
        Transform walker = Find("Walker"), flyer = Find("Flyer");
        Play("wait 50");
        // With the cat at the start, the walker holds at x 18. With the cat at 11, it runs left
        // within 20 frames.
        Assert.Equal(18, walker.position.x);
        Teleport(11);
        Play("wait 20");
        Assert.True(walker.position.x < 17.5f);
        Teleport(77);
        Play("wait 20");
        Assert.True(flyer.position.x < 82 && flyer.position.y < 3);
    }

    [Fact]
    public void LandingOnTheWalkersHeadKillsItAndMeetingItOtherwiseKillsTheCat()
    {
        EnnemieController walker = GameObject.Find("Walker").GetComponent<EnnemieController>();
        // Dropping from y 1.6 onto the walker lands on its head. Assert.False(walker) then relies
        // on a destroyed component converting to false.
        Teleport(18, 1.6f);
        Play("wait 20");
        Assert.False(walker.IsAlive());
        Assert.True(Cat.IsAlive());
        Play("wait 200");
        Assert.False(walker);

        Restart();
        Teleport(15);
        // From x 15 on the ground, the cat meets the walker from the side and dies within 80
        // frames.
        Play("wait 80");
        Assert.False(Cat.IsAlive());
    }

    [Fact]
    public void SpikeFallsOnceTheCatPassesUnderItAndKillsIt()
    {
        Transform spike = Find("Spike");
        Teleport(22);
        Play("wait 20");
        // At x 22 the spike stays put. Walking on under it makes it fall below 2 and kill the cat.
        Assert.Equal(3, spike.position.y);
        Play("right 15", "wait 30");
        Assert.True(spike.position.y < 2);
        Assert.False(Cat.IsAlive());
    }

    [Fact]
    public void QuestionShowsSentencesChoicesThenTheReplyAndIsNotAskedAgain()
    {
        GameObject door = GameObject.Find("Door2");
        Teleport(61);
        // Ten frames right from x 61 reach the question. Two Next clicks go through its sentences,
        // and Choice2 is the answer that removes Door2.
        Play("right 10", "wait 30");
        Assert.Equal("A riddle before you cross.", Text("QuestionBox"));
        Play("click Next", "click Next");
        Assert.Equal("Mice", Find("Choice2").gameObject.GetComponentInChildren<Text>().text);
        Play("click Choice2", "wait 30");
        Assert.Equal("Right! The door opens.", Text("QuestionBox"));
        Assert.False(door.activeSelf);
        // Walking away and back after the reply leaves the box closed.
        Play("click Next", "left 20", "right 20");
        Assert.False(Open("QuestionBox"));

        Restart();
        GameObject bridge = GameObject.Find("Bridge");
        Teleport(61);
        // On a fresh level, Choice1 removes the bridge instead, and the cat is dead within 100
        // frames.
        Play("right 10", "click Next", "click Next", "click Choice1", "wait 100");
        Assert.False(bridge.activeSelf);
        Assert.False(Cat.IsAlive());
    }

    [Fact]
    public void ReachingTheEndShowsTheClosingDialogWhoseLastContinueRestartsTheLevel()
    {
        Teleport(93);
        Play("right 20", "wait 20");
        Assert.Equal("You made it!", Text("DialogBox"));
        Play("click Continue", "click Continue", "wait 1");
        // The last Continue restarts the level within one frame, so the Player found by tag is a
        // new cat at (0, 0.5).
        Assert.Equal(new Vector3(0, 0.5f), GameObject.FindGameObjectWithTag("Player").transform.position);
    }

    [Fact]
    public void FlyerIsStompedOnlyFromTheAirAndRisesAwayOnceTheCatIsDead()
    {
        EnnemieController flyer = GameObject.Find("Flyer").GetComponent<EnnemieController>();
        // deadRadius is set again on the new flyer after Restart. On the ground at x 80 the cat is
        // killed, and the flyer then rises. Dropping from (82, 4.6) kills the flyer instead.
        flyer.deadRadius = 3;
        Teleport(80);
        Play("wait 60");
        Assert.False(Cat.IsAlive());
        float y = flyer.transform.position.y;
        Play("wait 10");
        Assert.True(flyer.transform.position.y > y);

        Restart();
        flyer = GameObject.Find("Flyer").GetComponent<EnnemieController>();
        flyer.deadRadius = 3;
        Teleport(82, 4.6f);
        Play("wait 10");
        Assert.False(flyer.IsAlive());
        Assert.True(Cat.IsAlive());
    }
}
