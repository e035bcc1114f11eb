/*
 * Plays the BaseBall scene through Program.Start and Program.Do and checks the returned screen
 * lines, object positions and DeleteBall's static counters. Every test begins with PlayBall, which
 * sets the static choices the scene reads and waits for the "PLAY BALL!" call before sending
 * plays. The Engine and those counters are static, so all tests share one world, and each test
 * starts by loading the scene again.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    private static GameObject Find(string name)
    {
        return Engine.objects.FirstOrDefault(o => o.name == name);
    }

    /// <summary>
    /// Loads the game as two players, or against the CPU batting in the half the player did not choose, and waits
    /// for "PLAY BALL!".
    /// </summary>
    private static void PlayBall(bool twoPlayers, bool playerBatsTop = true)
    {
        Opening.VS_2P = twoPlayers;
        TOPorBottom.IsTop = playerBatsTop;
        TOPorBottom.IsBottom = !playerBatsTop;
        Program.Start("BaseBall");
        // "wait 3" runs 150 frames, and the "PLAY BALL!" line must appear within them.
        Assert.Contains("ActionLabel: <color=#cccc00>PLAY BALL!</color>", Program.Do("wait 3"));
    }

    private static void Plays(string tag, int count)
    {
        // Each command is a separate collision of the ball with the first object carrying that
        // tag.
        for (int i = 0; i < count; i++)
            Program.Do("ball " + tag);
    }

    [Fact]
    public void GameStartFliesTheCameraThenPitchesAfterEachPlay()
    {
        PlayBall(true);
        Program.Do("wait 1.5");
        // Positions print with two decimals, so this fixes where the camera's flight ends 4.5 s
        // after loading.
        Assert.Equal("(113.01, 3.66, 29.37)", Find("Main Camera").transform.position.ToString());
        Assert.Equal("(5.45, 1.50, 0.00)", Find("Main Camera").transform.localEulerAngles.ToString());
        Assert.Contains("sound ShootSE", Program.Do("wait 2.5"));
        // The pitch moves the ball toward smaller z from its starting 74.5.
        Assert.True(Find("Ball").transform.position.z < 74f);

        Program.Do("ball Catcher");
        // A catch puts the ball back at its starting z.
        Assert.Equal(74.5f, Find("Ball").transform.position.z);
        Assert.Contains("SLabel: S<size=70><color=#cccc00>●</color><color=#000000>●</color></size>", Program.Do("wait 3.4"));
        // Together with the previous wait, the next pitch sounds between 3.4 and 3.6 s after the
        // catch.
        Assert.Contains("sound ShootSE", Program.Do("wait 0.2"));
    }

    [Fact]
    public void HoldingTheMouseSwingsTheBatAndReleasingTurnsItBack()
    {
        PlayBall(true);
        Transform bat = Find("PBat").transform;
        // After 5 frames the mouse is pressed; holding it for 20 frames turns the bat to 240
        // degrees, and releasing it for 20 frames turns it back to 0.
        Program.Do("wait 0.1");
        Program.Do("mouse down");
        Program.Do("wait 0.4");
        Assert.Equal(240f, bat.localEulerAngles.y);
        Program.Do("mouse up");
        Program.Do("wait 0.4");
        Assert.Equal(0f, bat.localEulerAngles.y);
    }

    [Fact]
    public void CpuSwingsWhileTheBallIsInItsWindow()
    {
        ModeSelect.CPU_Mode = (int)ModeSelect.CPU_LV.DEVIL;
        // The player bats in the bottom half, so the CPU bats in the top half, and PBat is the bat
        // watched here.
        PlayBall(false, false);
        Transform bat = Find("PBat").transform;
        Transform ball = Find("Ball").transform;
        Program.Do("wait 3.5");
        int swings = 0;
        // Steps one frame at a time until the ball passes z 20. Any frame in which the bat's yaw
        // grew counts, so swings counts turning frames rather than whole swings.
        while (ball.position.z > 20f)
        {
            float z = ball.position.z;
            float angle = bat.localEulerAngles.y;
            Program.Do("wait 0.02");
            if (bat.localEulerAngles.y > angle)
            {
                // DEVIL's window lies between 33.26 and 41.7 at every ball speed.
                Assert.InRange(z, 33.26f, 41.7f);
                swings++;
            }
        }
        Assert.InRange(swings, 5, 9);
        Assert.Equal(0f, bat.localEulerAngles.y);
    }

    [Fact]
    public void PlaysCallTheCountMoveRunnersAndSetOffFireworks()
    {
        PlayBall(true);
        Assert.Contains("ActionLabel: STRIKE!", Program.Do("ball Catcher"));
        Program.Do("ball Catcher");
        // Three strikes make the first out, and the Out play makes the second.
        Assert.Contains("ActionLabel: <color=#770000>STRIKE OUT!</color>", Program.Do("ball Catcher"));
        Assert.Contains("ActionLabel: <color=#770000>OUT!</color>", Program.Do("ball Out"));
        Assert.Equal(2, DeleteBall.OutCnt);
        // This foul gives the next batter one strike, which is the count checked after the batted
        // ball below.
        Assert.Contains("ActionLabel: FOUL BALL!", Program.Do("ball Fall"));

        // Waits past the next pitch before the bat hits the ball.
        Program.Do("wait 3.6");
        Assert.Contains("sound BatSE", Program.Do("ball Bat"));
        Program.Do("ball Ground");
        Assert.NotEqual(Vector3.zero, Find("Ball").GetComponent<Rigidbody>().velocity);
        Assert.Equal(1, DeleteBall.Strike);

        Assert.Contains("ActionLabel: <color=#008800>3BASE HIT!</color>", Program.Do("ball 3BH"));
        // A triple leaves a runner on third only, and the home run then scores him and the batter:
        // 2.
        Assert.True(Find("PRunner3B").activeSelf);
        Assert.False(Find("PRunner1B").activeSelf);
        Assert.Contains("ActionLabel: <color=#008800>2RUN HOMERUN!</color>", Program.Do("ball HR"));
        Assert.Equal(2, DeleteBall.TopScore);
        Assert.False(Find("PRunner3B").activeSelf);
        Program.Do("wait 1.5");
        // The fireworks' clones exist 1.5 s after the home run and are all destroyed within the
        // next 4 s.
        Assert.Contains(Engine.objects, o => o.name.EndsWith("(Clone)"));
        Program.Do("wait 4");
        Assert.DoesNotContain(Engine.objects, o => o.name.EndsWith("(Clone)"));
    }

    [Fact]
    public void ThreeOutsChangeSidesAndTheHomeSideAheadAfterTheTopOfTheLastInningWins()
    {
        PlayBall(true);
        Plays("Out", 2);
        Assert.Contains("ActionLabel: <color=#880000>CHANGE OF SIDE!!</color>", Program.Do("ball Out"));
        // Three outs in the top half switch to the bottom. One home run then leads 1-0, and three
        // more outs end inning 1.
        Assert.False(DeleteBall.Omote);
        Program.Do("ball HR");
        Plays("Out", 2);
        Assert.Contains("ActionLabel: <color=#000088>THE INNING IS OVER!!</color>", Program.Do("ball Out"));
        Assert.Equal(2, DeleteBall.Inning);

        // Innings 2 to 8 take 42 outs, and 2 more fall in the top of the 9th. The third out ends
        // that half with the home side ahead 1-0, so the game ends without a bottom of the 9th.
        Plays("Out", 7 * 6 + 2);
        Assert.Contains("ActionLabel: <color=#cccc00>GAME OVER!</color>", Program.Do("ball Out"));
        Assert.Equal(9, DeleteBall.Inning);
        Assert.False(Find("Ball").activeSelf);
        // The Ending scene loads between 7.9 and 8.1 s after the game ends, while the camera has
        // climbed above y 130.
        Assert.DoesNotContain("scene Ending", Program.Do("wait 7.9"));
        Assert.True(Find("Main Camera").transform.position.y > 130f);
        List<string> ending = Program.Do("wait 0.2");
        Assert.Contains("scene Ending", ending);
        Assert.Contains("ResultLabel: <color=#0000cc>2P WON!</color>", ending);
    }

    [Fact]
    public void FoulOnTwoStrikesLeavesTheCountAtTwo()
    {
        PlayBall(true);
        Plays("Catcher", 2);
        Program.Do("ball Fall");
        // A foul on two strikes keeps the count at 2, and the next catch makes the out and resets
        // the count.
        Assert.Equal(2, DeleteBall.Strike);
        Assert.Contains("ActionLabel: <color=#770000>STRIKE OUT!</color>", Program.Do("ball Catcher"));
        Assert.Equal(1, DeleteBall.OutCnt);
        Assert.Equal(0, DeleteBall.Strike);
    }

    [Fact]
    public void RunnersAdvanceAndScore()
    {
        PlayBall(true);
        Program.Do("ball 2BH");
        Program.Do("ball Hit");
        // After a double and a single, the runner stands on third and the batter on first.
        Assert.True(Find("PRunner1B").activeSelf && Find("PRunner3B").activeSelf && !Find("PRunner2B").activeSelf);
        Program.Do("ball Hit");
        // The next single scores the runner from third and fills first and second. A third single
        // loads the bases, so the grand slam adds 4 to make 5.
        Assert.Equal(1, DeleteBall.TopScore);
        Assert.True(Find("PRunner1B").activeSelf && Find("PRunner2B").activeSelf && !Find("PRunner3B").activeSelf);
        Program.Do("ball Hit");
        Assert.Contains("ActionLabel: <color=#008800>GRAND SLAM!</color>", Program.Do("ball HR"));
        Assert.Equal(5, DeleteBall.TopScore);
    }

    [Fact]
    public void TieAfterTheLastInningPlaysOnUntilAWalkOff()
    {
        PlayBall(true);
        // 54 outs are nine full innings at 0-0, so play goes on to the top of the 10th.
        Plays("Out", 9 * 6);
        Assert.Equal(10, DeleteBall.Inning);
        Assert.True(DeleteBall.Omote);
        Assert.True(Find("Ball").activeSelf);

        // Three outs end the top of the 10th, and a home run in the bottom ends the game at once,
        // 1-0.
        Plays("Out", 3);
        Program.Do("ball HR");
        Assert.Contains("ActionLabel: <color=#cccc00>GAME OVER!</color>", Program.Do("wait 1.5"));
        Assert.Equal(1, DeleteBall.BottomScore);
        Assert.False(Find("Ball").activeSelf);
    }
}
