/*
 * Each test loads one scene through Program.Load and runs one idle frame so that every script's
 * Awake and Start have run. It then drives frames with Program.Play lines and checks positions,
 * velocities, animator parameters, the gauge and the active scene. Engine state is static and
 * shared between tests: Load clears objects, invokes and contacts, but not Engine.Quit.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Each test loads a scene of the start's build list and plays it from held keys, as the start does.
public class GameTests
{
    static void Start(int scene)
    {
        Program.Load(scene);
        Program.Play("1");
    }

    static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);
    static Vector3 At(string name) => Find(name).transform.position;
    static object Parameter(string name, string parameter) => Find(name).GetComponent<Animator>().parameters[parameter];
    static Rigidbody2D Body(string name) => Find(name).GetComponent<Rigidbody2D>();
    static SpriteRenderer Gauge() => Find("Thermometer").GetComponent<SpriteRenderer>();
    static int Scene() => SceneManager.GetActiveScene().buildIndex;

    [Fact]
    public void WalkMovesAndFacesTheCat()
    {
        Start(1);
        Program.Play("30 D");
        // 30 frames of 1/60 s at moveSpeed 5 move the cat 2.5. The Speed parameter is expected to
        // hold one frame's step, 5/60.
        Assert.Equal(2.5, At("Cat").x, 2);
        Assert.Equal(1, Find("Cat").transform.localScale.x);
        Assert.Equal(5f / 60, (float)Parameter("Cat", "Speed"), 4);
        Program.Play("60 LeftArrow");
        Assert.Equal(-2.5, At("Cat").x, 2);
        Assert.Equal(-1, Find("Cat").transform.localScale.x);
    }

    [Fact]
    public void JumpRisesWithinItsCooldownAndLandsOnTheFloor()
    {
        Start(1);
        Program.Play("1 Space");
        // Update runs after physics within a frame, so the jump's 7 is read before any gravity
        // acts on it.
        Assert.Equal(7, Body("Cat").velocity.y);
        Program.Play("30");
        Assert.True((bool)Parameter("Cat", "Is Jumping"));
        Program.Play("1 Space");
        // This press comes 31 frames after the jump, inside the 1 s cooldown, so it adds no new
        // lift.
        Assert.True(Body("Cat").velocity.y < 7);
        Program.Play("30");
        Program.Play("1 Space");
        Assert.Equal(7, Body("Cat").velocity.y);
        Program.Play("150");
        // 150 frames outlast the roughly 86-frame flight of a jump at 7 per second under 9.81
        // gravity, so the cat rests with its bottom on the floor's top.
        Assert.Equal(0.5, At("Cat").y, 2);
        Assert.False((bool)Parameter("Cat", "Is Jumping"));
    }

    [Fact]
    public void PushShowsAtTheBoxAndDropsWhenTheCatLeavesIt()
    {
        Start(1);
        Program.Play("200 D");
        // 200 frames at 5 per second take the cat to about x 16.7. That is within 1.5 of the box
        // at 18, the sum of the half widths of the cat and the box's 2-wide trigger.
        Assert.True((bool)Parameter("Cat", "Push"));
        Program.Play("60 D");
        Assert.False((bool)Parameter("Cat", "Push"));
    }

    [Fact]
    public void OpenBoxEndsTheLevelThreeSecondsLater()
    {
        Start(1);
        Program.Play("340 D");
        Program.Play("150");
        // The walk reaches the open box (centres 1 apart) near frame 324. After the wait about 2.8
        // s have passed and the level is still running; 40 more frames pass 3 s.
        Assert.Equal(1, Scene());
        Program.Play("40");
        Assert.Equal("End", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void KittyFollowsOnTheFacedSideAndStaysOnE()
    {
        Start(1);
        Program.Play("120");
        Assert.Equal(1.5, At("Kitty").x, 2);
        Assert.Equal(-1.5, Find("Kitty").transform.localScale.x);
        Program.Play("1 A");
        Program.Play("120");
        Assert.Equal(At("Cat").x - 1.5, At("Kitty").x, 2);
        Assert.Equal(1.5, Find("Kitty").transform.localScale.x);
        Program.Play("1 E");
        float x = At("Kitty").x;
        Program.Play("60 D");
        Assert.Equal(x, At("Kitty").x);
        Program.Play("1 E");
        Program.Play("120");
        Assert.Equal(At("Cat").x + 1.5, At("Kitty").x, 2);
    }

    [Fact]
    public void KittyHopsOnceBesideTheBoxUntilItTouchesTheFloorAgain()
    {
        Start(1);
        // Frames run one at a time, at most 600, so the hop frame is caught and a missing hop
        // fails the assert instead of looping forever.
        for (int i = 0; i < 600 && Body("Kitty").velocity.y <= 0; i++)
        {
            Program.Play("1 D");
        }
        Assert.Equal(6, Body("Kitty").velocity.y);
        Program.Play("1");
        // Physics takes Gravity times 1/60 off once per frame: 6 - 9.81/60 ≈ 5.837.
        Assert.Equal(6 - Engine.Gravity / 60, Body("Kitty").velocity.y, 3);
        Program.Play("120");
        Assert.Equal(0.5, At("Kitty").y, 3);
        for (int i = 0; i < 600 && Body("Kitty").velocity.y <= 0; i++)
        {
            Program.Play("1 A");
        }
        Assert.Equal(6, Body("Kitty").velocity.y);
    }

    [Fact]
    public void CameraFollowsTheCatWithinItsBounds()
    {
        Start(1);
        Program.Play("60 A");
        Assert.Equal(0, At("Main Camera").x);
        Program.Play("180 D");
        // 180 frames to the right bring the cat from -5 to x 10, inside the bounds, where the
        // camera matches it and keeps its z of -10.
        Assert.Equal(At("Cat").x, At("Main Camera").x);
        Assert.Equal(-10, At("Main Camera").z);
        Program.Play("180 D");
        Assert.Equal(24, At("Main Camera").x);
    }

    [Fact]
    public void ParallaxShiftsEachLayerByItsDepth()
    {
        Start(1);
        Program.Play("60 D");
        Assert.True(At("Near Background").x > 0);
        Assert.Equal(2 * At("Near Background").x, At("Far Background").x, 3);
    }

    [Fact]
    public void ThermometerCoolsInTheRainAndRestartsTheLevelAtZero()
    {
        Start(1);
        GameObject cat = Find("Cat");
        Program.Play("120 D");
        Assert.Equal(1, Gauge().color.a);
        Program.Play("400");
        Assert.Equal(1, Scene());
        Assert.NotSame(cat, Find("Cat"));
        Assert.Equal(0, At("Cat").x);
    }

    [Fact]
    public void GaugeShowsTheWholeDegreeAndHidesWhenFull()
    {
        Start(1);
        Assert.Equal(0, Gauge().color.a);
        Find("Cat").transform.position = new Vector3(11, 0.5f, 0);
        Program.Play("20");
        Assert.Equal("Thermometer 9", Gauge().sprite.name);
        Assert.Equal(1, Gauge().color.a);
        Program.Play("40");
        Assert.Equal("Thermometer 8", Gauge().sprite.name);
        Program.Play("40");
        Assert.Equal("Thermometer 7", Gauge().sprite.name);
        Find("Cat").transform.position = new Vector3(0, 0.5f, 0);
        Program.Play("140");
        Assert.Equal(1, Gauge().color.a);
        Program.Play("20");
        Assert.Equal(0, Gauge().color.a);
    }

    [Fact]
    public void FenceOpensOnceWhenTheCatWalksIntoIt()
    {
        Start(1);
        Program.Play("60 D");
        Animator fence = Find("Fence").GetComponent<Animator>();
        Assert.Equal("FenceOpening", fence.state);
        Assert.False(Find("Fence").GetComponent<Collider2D>().enabled);
        fence.state = "Open";
        Find("Fence").GetComponent<Collider2D>().enabled = true;
        Program.Play("60 A");
        Program.Play("60 D");
        Assert.Equal("Open", fence.state);
    }

    [Fact]
    public void MenuKeyLoadsTheNextScene()
    {
        Start(0);
        // LoadScene only records the index, and the load happens at the end of that same frame, so
        // one frame is enough.
        Program.Play("1 Keypad5");
        Assert.Equal(1, Scene());
    }

    [Fact]
    public void ExitKeyQuitsFromTheEnd()
    {
        Start(2);
        Program.Play("1 Keypad5");
        Assert.True(Engine.Quit);
        // Load does not clear the quit flag, so it is reset here for the tests that follow.
        Engine.Quit = false;
    }

    [Fact]
    public void OpenBoxInTheEndLoadsTheLevelByName()
    {
        Start(2);
        Program.Play("60 D");
        Assert.Equal("Kitty Palace 1", SceneManager.GetActiveScene().name);
    }
}
