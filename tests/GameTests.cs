/*
 * Drives the game through Program exactly as typed lines would, then checks positions, shown
 * objects and scene names. Level restarts from the main menu before each scenario, so no state
 * carries over between calls. Farthest samples the echo frame by frame to find where its flight
 * turns back.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    /// <summary>
    /// With the camera 14 units from the handles and about 0.00192 units per pixel per unit of
    /// depth, 474 319 lands at (1.99, 0.51, -1), the V-Mover's handle. Likewise, 419 530 reaches
    /// (0.51, 6.20, -1).
    /// </summary>
    const string Rotator = "click 400 300", VMover = "click 474 319", HMover = "click 419 530";
    /// <summary>
    /// The input lines that the win test plays before pressing Start.
    /// </summary>
    static readonly string[] Solved = { Rotator, "key E", "key E", "key E", VMover, "key W 200", HMover, "key D 200" };

    static void Level(params string[] lines)
    {
        Program.Start();
        foreach (string line in lines.Prepend("button Play"))
            Program.Play(line);
    }

    static Vector3 At(string name) => Program.Find(name).transform.position;

    static bool Shown(string name) => Program.Find(name).activeSelf;

    // Fires the echo and gives the point farthest from its start that it reaches.
    static string Farthest()
    {
        Vector3 start = At("Echo"), farthest = start;
        Program.Play("button Start");
        // The increment plays one frame after each check, so 300 positions are sampled after
        // Start's own frame.
        for (int frame = 0; frame < 300; frame++, Program.Play("wait 1"))
            farthest = Vector3.Distance(At("Echo"), start) > Vector3.Distance(farthest, start) ? At("Echo") : farthest;
        return farthest.ToString();
    }

    [Fact]
    public void MainMenuPlaysAndExits()
    {
        Level();
        Assert.Equal("Level_1", Engine.scene);
        Program.Start();
        Program.Play("button Exit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void EscapeGoesBackToTheMainMenu()
    {
        Level("key Escape");
        Assert.Equal("Main_Menu", Engine.scene);
    }

    [Fact]
    public void MouseAtTheEdgesScrollsTheCameraWithinItsRange()
    {
        Level("mouse 400 599 200");
        // The dummy is clamped to exactly 6, while the camera only eases to within two decimals of
        // it.
        Assert.Equal(6, At("Camera Dummy").y);
        Assert.Equal(6, At("Main Camera").y, 2);
        Program.Play("mouse 400 0 200");
        Assert.Equal(0, At("Camera Dummy").y);
    }

    [Fact]
    public void ClickingAHandleSelectsOnlyThatElement()
    {
        Level(Rotator, VMover, "click 100 100");
        Assert.True(Shown("V-Mover Active"));
        Assert.False(Shown("V-Mover Inactive") || Shown("Rotator Active"));
    }

    [Fact]
    public void KeysMoveOrTurnTheSelectedElementWithinItsRange()
    {
        Level(VMover, "key W 200");
        Assert.Equal(4, At("V-Mover").y);
        // Level starts over, so the V-Mover is back at y 0.5 before S is held.
        Level(VMover, "key S 200", HMover, "key W 20", "key A 200", Rotator, "key Q 30");
        Assert.Equal(0, At("V-Mover").y);
        Assert.Equal(-4, At("H-Mover").x);
        // 0.342 is the sine of 20 degrees, against 0.5 (the sine of 30) as laid out.
        Assert.Equal(0.342f, Program.Find("Rotator").transform.up.x, 3);
    }

    [Fact]
    public void StartFiresTheEchoWithTheCameraFollowingAndResets()
    {
        Level("button Start", "wait 80");
        Assert.False(Program.Find("Start").GetComponent<Button>().interactable);
        Assert.True(Program.Find("Echo").GetComponent<AudioSource>().isPlaying);
        Assert.InRange(At("Camera Dummy").y, 3, At("Echo").y);
        Program.Play("wait 100");
        // After 180 frames in all, the echo is back at the source and the dummy at the camera's
        // starting point.
        Assert.Equal("(-6.00, 0.00, 0.00)", At("Echo").ToString());
        Assert.Equal("(0.00, 0.00, -15.00)", At("Camera Dummy").ToString());
        Assert.True(Program.Find("Start").GetComponent<Button>().interactable);
        Assert.False(Shown("Win Popup"));
    }

    [Fact]
    public void HittingTheTreasureWinsAndEndsSelection()
    {
        Level(Solved.Concat(new[] { "button Start", "wait 150", Rotator }).ToArray());
        Assert.True(Shown("Win Popup"));
        Assert.All(new[] { "V-Mover", "H-Mover", "Rotator" }, e => Assert.False(Shown(e + " Active") || Shown(e + " Handle")));
    }

    [Fact]
    public void TheEchoPathEndsWhereCastRaysRulesSay()
    {
        Level();
        // The treasure is moved onto the echo's straight path from the source.
        Program.Find("Treasure").transform.position = new Vector3(-3, 0, 0);
        Assert.Equal("(4.00, 0.00, 0.00)", Farthest());
        Assert.False(Shown("Win Popup"));
        Level();
        Program.Find("Source").transform.LookAt(new Vector3(-12, -8, 0));
        Assert.Equal("(-12.00, -8.00, 0.00)", Farthest());
        Level(Solved);
        Program.Find("Source").GetComponent<RaycastReflection>().nReflections = 1;
        Assert.Equal("(1.90, 3.64, 0.00)", Farthest());
    }
}
