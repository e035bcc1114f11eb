/*
 * Drives each menu scene through Program.Start and text commands sent with Program.Do, then checks
 * the returned output lines and the static fields the scenes share. Each test first sets those
 * statics itself, because an earlier test may have left them changed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, as in Unity, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    [Theory]
    [InlineData("Click_2P", "BaseBall", true)]
    [InlineData("Click_CPU", "ModeSelect", false)]
    public void OpeningChoosesTwoPlayersOrTheCpu(string button, string scene, bool twoPlayers)
    {
        // Starts from the opposite value, so the check at the end proves the click set it.
        Opening.VS_2P = !twoPlayers;
        Assert.Contains("label: Choose a mode", Program.Start("Opening"));
        Assert.Equal(new List<string> { "sound ClickSE" }, Program.Do("click " + button));
        // The scene change appears only once the waits add up to 0.5 seconds: nothing after 0.48,
        // then the scene after 0.02 more.
        Assert.Empty(Program.Do("wait 0.48"));
        Assert.Contains("scene " + scene, Program.Do("wait 0.02"));
        Assert.Equal(twoPlayers, Opening.VS_2P);
    }

    [Fact]
    public void ModeSelectSetsTheDifficultyOrReturns()
    {
        // Cleared first, so the DEVIL value can only come from the click.
        ModeSelect.CPU_Mode = 0;
        Program.Start("ModeSelect");
        Program.Do("click Click_DEVIL");
        Assert.Contains("scene TOPorBottom", Program.Do("wait 0.5"));
        Assert.Equal((int)ModeSelect.CPU_LV.DEVIL, ModeSelect.CPU_Mode);

        Program.Start("ModeSelect");
        Program.Do("click Click_RETURN");
        Assert.Contains("scene Opening", Program.Do("wait 0.5"));
    }

    [Fact]
    public void TopOrBottomClearsThenSetsTheSideOrReturns()
    {
        // IsTop starts true, so the test shows that choosing Bottom clears it.
        TOPorBottom.IsTop = true;
        Program.Start("TOPorBottom");
        Program.Do("click Click_Bottom");
        Assert.Contains("scene BaseBall", Program.Do("wait 0.5"));
        Assert.False(TOPorBottom.IsTop);
        Assert.True(TOPorBottom.IsBottom);

        Program.Start("TOPorBottom");
        // TOP is chosen, then Bottom 0.2 seconds later; IsTop ends false, so the later choice
        // clears the earlier one.
        Program.Do("click Click_TOP");
        Program.Do("wait 0.2");
        Program.Do("click Click_Bottom");
        Assert.Contains("scene BaseBall", Program.Do("wait 0.5"));
        Assert.False(TOPorBottom.IsTop);

        Program.Start("TOPorBottom");
        Program.Do("click Click_RETURN");
        Assert.Contains("scene ModeSelect", Program.Do("wait 0.5"));
    }

    [Fact]
    public void EndingShowsTheResultAndPlaysAgain()
    {
        // The player is on the bottom side against the CPU on EASY, and loses 2 to 5. The score
        // label lists the top score first.
        Opening.VS_2P = false;
        TOPorBottom.IsTop = false;
        TOPorBottom.IsBottom = true;
        ModeSelect.CPU_Mode = (int)ModeSelect.CPU_LV.EASY;
        DeleteBall.TopScore = 5;
        DeleteBall.BottomScore = 2;
        List<string> shown = Program.Start("Ending");
        Assert.Contains("ScoreLabel: <color=#aa0000>Ｏ </color>5 - 2<color=#0000cc> Ⅰ</color>", shown);
        Assert.Contains("ResultLabel: YOU LOST TO CPU[EASY]", shown);

        // The scores reset and two-player mode is set at the click, before any wait.
        Program.Do("click Click_2P");
        Assert.Equal(0, DeleteBall.TopScore + DeleteBall.BottomScore);
        Assert.True(Opening.VS_2P);
        Assert.Contains("scene BaseBall", Program.Do("wait 0.5"));
    }

    [Fact]
    public void FontDemoTurnsTenDegreesASecond()
    {
        Program.Start("SampleScene");
        Transform shown = Engine.objects.Single(o => o.name == "SampleScene").transform;
        float before = shown.localEulerAngles.y;
        Program.Do("wait 1");
        // One second of waiting turns the object 10 degrees on y, compared to 3 decimal places.
        Assert.Equal(before + 10f, shown.localEulerAngles.y, 3);
    }

    [Fact]
    public void AnUnknownLineGetsOneErrorAndTheGameGoesOn()
    {
        Program.Start("Opening");
        // A button from another scene and an unknown command each give exactly one error line. A
        // valid click then still works.
        Assert.StartsWith("error:", Assert.Single(Program.Do("click Click_EASY")));
        Assert.StartsWith("error:", Assert.Single(Program.Do("jump")));
        Assert.Equal(new List<string> { "sound ClickSE" }, Program.Do("click Click_CPU"));
    }
}
