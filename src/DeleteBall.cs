/*
 * Runs a baseball game's pitch-and-result loop from the ball's side. Start resets the shared
 * count, score and inning, flies the camera in and enables play after three seconds. FixedUpdate
 * pitches once the timer passes timeLimit, then clears shootSwitch so no further pitch follows.
 * OnCollisionEnter reads the tag of whatever the ball hits, returns the ball, and updates strikes,
 * outs, runners in Base and the score. Each result sets shootSwitch again; when an end condition
 * is met, play stops, every figure is hidden and EndGame moves the camera and loads the Ending
 * scene eight seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class DeleteBall : MonoBehaviour {
    public AudioClip BatSE;

    public AudioClip OutSE;

    public AudioClip CatchSE;

    public AudioClip FallSE;

    public AudioClip HitSE;

    public AudioClip HRSE;

    public AudioClip ChangeSE;

    public AudioClip GetPointSE;

    public AudioClip PlayBallSE;

    public AudioSource audioSource;

    public Text ActionLabel;

    public Text BLabel;

    public Text SLabel;

    public Text OLabel;

    public Text InningLabel;

    public Text ScoreLabel;

    public Text AttackLabel;

    public GameObject PBatter;

    public GameObject PRunner1B;

    public GameObject PRunner2B;

    public GameObject PRunner3B;

    public GameObject EBatter;

    public GameObject ERunner1B;

    public GameObject ERunner2B;

    public GameObject ERunner3B;

    public GameObject PBat;

    public GameObject EBat;

    /// <summary>
    /// True while the top half bats and its runs go to TopScore; false for the bottom half. It is
    /// static like the counts below, so its value would survive a scene load, which is why Start
    /// resets all of them.
    /// </summary>
    public static bool Omote = true;

    public static int Strike = 0;

    public static int OutCnt = 0;

    public static int Inning = 1;

    public static int TopScore = 0;

    public static int BottomScore = 0;

    /// <summary>
    /// Last scheduled inning. From here on the game ends at a half-inning boundary if one side
    /// leads, or on a walk-off; a tie plays on into extra innings.
    /// </summary>
    public int InningMAX = 9;

    /// <summary>
    /// Scratch counter: the index of the shifting loops, and in the home-run case the number of
    /// runners on base, which picks both the banner and the firework count.
    /// </summary>
    public int RunnerCnt;

    /// <summary>
    /// Runner track: index 1 is the batter, 2–4 are first, second and third, and 5 and above are
    /// runners past home, which are scored and cleared. Index 0 is kept false so each shift brings
    /// an empty slot into 1. A hit of n bases shifts every entry up n places.
    /// </summary>
    public bool[] Base = new bool[10]
    {
        false,
        true,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
        false
    };

    /// <summary>
    /// Master switch: FixedUpdate pitches and redraws the labels only while it is true, and
    /// DrawRunner hides every figure while it is false.
    /// </summary>
    public bool PlayFlg = false;

    private Rigidbody rb;

    public GameObject Ball;

    private Camera cam;

    /// <summary>
    /// Seconds the ball waits, once shootSwitch is set, before FixedUpdate pitches it.
    /// </summary>
    public float timeLimit = 3.5f;

    public float timer;

    /// <summary>
    /// True only between a result and the next pitch; FixedUpdate clears it when pitching, and each
    /// collision result sets it again, so the timer runs only in that gap.
    /// </summary>
    public bool shootSwitch = false;

    public static int BallSpeed;

    private int x;

    public AudioClip ShootSE;

    public AudioSource audioSourceShoot;

    public GameObject HREffct1;

    public GameObject HREffct2;

    public GameObject HREffct3;

    public GameObject HREffct4;

    /// <summary>
    /// Each holds the last instance of its firework prefab just long enough for HR to schedule that
    /// instance's removal.
    /// </summary>
    private GameObject gObj1;

    private GameObject gObj2;

    private GameObject gObj3;

    private GameObject gObj4;

    public AudioSource audioSourceHR;

    public AudioClip HanabiSE;

    private IEnumerator Start()
    {
        // Camera.main is cached once here and reused by every later camera tween.
        rb = GetComponent<Rigidbody>();
        cam = Camera.main;
        cam.fieldOfView = 60f;
        StartCoroutine(DefaultCamera());
        // These fields are static, so without this reset a second game in the same run would start
        // from the last game's score, count and inning.
        TopScore = 0;
        BottomScore = 0;
        Omote = true;
        Strike = 0;
        OutCnt = 0;
        Inning = 1;
        PlayFlg = false;
        shootSwitch = false;
        // PlayFlg is still false here, so the redraw inside InitBase hides all batters and runners
        // during the intro.
        InitBase();
        x = Random.Range(-40, 50);
        BallSpeed = Random.Range(2500, 2700);
        // The intro moves the camera along a straight two-point path over 4 s, starting 0.15 s in,
        // so the camera is still moving when play starts at 3 s.
        cam.gameObject.transform.DOPath(new Vector3[2]
        {
            new Vector3(105.3f, 29.5f, 178.3f),
            new Vector3(113.01f, 3.66f, 29.37f)
        }, 4f, PathType.Linear, PathMode.Full3D, 10).SetDelay(0.15f);
        StartCoroutine(DeleteActionLabel());
        // Play begins only after this wait. The first pitch then follows timeLimit seconds later,
        // which is 6.5 s after start with the default 3.5.
        yield return new WaitForSeconds(3f);
        ActionLabel.text = "<color=#cccc00>PLAY BALL!</color>";
        audioSource.PlayOneShot(PlayBallSE);
        StartCoroutine(DeleteActionLabel());
        // PlayFlg is set before DrawRunner so the batting side's batter and bat are shown from now
        // on.
        PlayFlg = true;
        shootSwitch = true;
        timer = 0f;
        DrawRunner();
    }

    private IEnumerator DefaultCamera()
    {
        // Sets the camera's starting angle before the intro; the intro tweens only position, so
        // this angle holds throughout it.
        cam.gameObject.transform.localEulerAngles = new Vector3(5.448f, 1.5f, 0f);
        yield return new WaitForSeconds(0f);
    }

    private void EndGame()
    {
        // After 1.5 s the camera rises over the field in 1 s and tilts to 80° to look down; the
        // second stage begins only when the tilt completes.
        cam.gameObject.transform.DOMove(new Vector3(113.01f, 100f, 117.5f), 1f).SetDelay(1.5f);
        cam.gameObject.transform.DORotate(new Vector3(80f, 0f, 0f), 1f).SetDelay(1.5f).OnComplete(delegate
        {
            cam.fieldOfView = 60f;
            // The slow climb and the full 360° turn are linked to Ball, so DOTween ends them if
            // Ball is destroyed.
            cam.gameObject.transform.DOMove(new Vector3(113.01f, 140f, 117.5f), 5f).SetDelay(0.5f).SetLink(Ball);
            cam.gameObject.transform.DORotate(new Vector3(80f, 360f, 0f), 5f, RotateMode.FastBeyond360).SetDelay(0.5f)
                .SetLink(Ball);
        });
        // The scene switch is timed separately from the tweens: 1.5 + 1 + 0.5 + 5 gives 8 s, so it
        // lands as the spin ends.
        Invoke(nameof(GameSet), 8f);
    }

    private void DrawStartEnd()
    {
        // Plain-text copy of the score and inning that DrawText writes. The walk-off branches call
        // it because PlayFlg is already false there, so FixedUpdate no longer refreshes the
        // labels.
        ScoreLabel.text = "O " + TopScore + " - " + BottomScore + " I";
        // Ordinal suffix: 1st, 2nd and 3rd are spelled out, and every inning above 3 gets "th".
        if (Omote && Inning == 1)
            InningLabel.text = "<color=#770000>[TOP] </color>\n 1st INNING";
        if (!Omote && Inning == 1)
            InningLabel.text = "<color=#000077>[BOTTOM] </color>\n 1st INNING";
        if (Omote && Inning == 2)
            InningLabel.text = "<color=#770000>[TOP] </color>\n 2nd INNING";
        if (!Omote && Inning == 2)
            InningLabel.text = "<color=#000077>[BOTTOM] </color>\n 2nd INNING";
        if (Omote && Inning == 3)
            InningLabel.text = "<color=#770000>[TOP] </color>\n 3rd INNING";
        if (!Omote && Inning == 3)
            InningLabel.text = "<color=#000077>[BOTTOM] </color>\n 3rd INNING";
        if (Omote && Inning > 3)
            InningLabel.text = "<color=#770000>[TOP] </color>\n " + Inning + "th INNING";
        if (!Omote && Inning > 3)
            InningLabel.text = "<color=#000077>[BOTTOM] </color>\n " + Inning + "th INNING";
    }

    private void FixedUpdate()
    {
        if (PlayFlg)
        {
            // Labels are rebuilt on every physics step while play is on, so any change to Strike,
            // OutCnt, the scores or Omote appears on the next step.
            DrawText();
            if (shootSwitch)
                timer += Time.deltaTime;
            if (timer > timeLimit && shootSwitch)
            {
                // The integer overload of Random.Range excludes its top value. The sideways force
                // is therefore -40 to 49 and the forward push 2500 to 2699, applied toward
                // negative z.
                x = Random.Range(-40, 50);
                BallSpeed = Random.Range(2500, 2700);
                rb.AddForce(x, 0f, -BallSpeed);
                audioSourceShoot.PlayOneShot(ShootSE);
                timer = 0f;
                // Clearing shootSwitch stops the timer until a collision result sets it again.
                shootSwitch = false;
            }
        }
    }

    /// <summary>
    /// Unity runs this handler as a coroutine, so the 2 s waits in two-player mode delay only the
    /// rest of this call while physics continues. The tag checks are separate ifs, but a collider
    /// has one tag, so at most one result branch runs per contact.
    /// </summary>
    private IEnumerator OnCollisionEnter(Collision collision)
    {
        // Anything but the ground or the bat ends the pitch. The ball is stopped and placed at a
        // fixed spot, and the batting side's swing flag in SwingBat is set.
        if (collision.gameObject.tag != "Ground" && collision.gameObject.tag != "Bat")
        {
            rb.velocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;
            Ball.transform.position = new Vector3(112.8f, 0.5f, 74.5f);
            // Single-player: if the side batting this half is not the half TOPorBottom marks for
            // the player, AISflg is set; if it is the player's half, PSflg is set instead.
            if ((!TOPorBottom.IsTop && Omote && !Opening.VS_2P) || (!TOPorBottom.IsBottom && !Omote && !Opening.VS_2P))
            {
                SwingBat.AISflg = true;
            }
            else if ((TOPorBottom.IsTop && Omote && !Opening.VS_2P) || (TOPorBottom.IsBottom && !Omote && !Opening.VS_2P))
            {
                SwingBat.PSflg = true;
            }
            // In two-player mode PSflg is set whichever half is batting.
            if (Omote && Opening.VS_2P)
                SwingBat.PSflg = true;
            else if (!Omote && Opening.VS_2P)
                SwingBat.PSflg = true;
        }
        if (collision.gameObject.tag == "Bat")
        {
            audioSource.PlayOneShot(BatSE);
        }
        // Ball reached the catcher without a swing result: a strike, and the third strike is an
        // out that also resets the count.
        if (collision.gameObject.tag == "Catcher")
        {
            ActionLabel.text = "STRIKE!";
            audioSource.PlayOneShot(CatchSE);
            Strike++;
            StartCoroutine(DeleteActionLabel());
            // OutSE plays after the increment only for the first and second outs; the third out
            // plays ChangeSE instead.
            if (Strike >= 3)
            {
                ActionLabel.text = "<color=#770000>STRIKE OUT!</color>";
                StartCoroutine(DeleteActionLabel());
                OutCnt++;
                Strike = 0;
                // Top half over. From the last scheduled inning on, the bottom side does not bat
                // if it already leads. Example: InningMAX 9, Inning 9, top 2 and bottom 3 ends the
                // game, while 3–3 sends the bottom side up.
                if (Omote)
                {
                    if (OutCnt <= 2)
                        audioSource.PlayOneShot(OutSE);
                    if (OutCnt == 3)
                    {
                        ActionLabel.text = "<color=#880000>CHANGE OF SIDE!!</color>";
                        audioSource.PlayOneShot(ChangeSE);
                        StartCoroutine(DeleteActionLabel());
                        OutCnt = 0;
                        if (Inning >= InningMAX && BottomScore > TopScore)
                        {
                            InitBase();
                            ActionLabel.text = "<color=#cccc00>GAME OVER!</color>";
                            Omote = true;
                            Ball.SetActive(false);
                            PlayFlg = false;
                            DrawRunner();
                            EndGame();
                        }
                        else
                            Omote = false;
                        // These run in both cases. After game over PlayFlg is already false, so
                        // DrawRunner still hides every figure.
                        InitBase();
                        Base[0] = false;
                        Base[1] = true;
                        DrawRunner();
                        // In two-player mode shootSwitch is set 2 s later than in single-player,
                        // which delays the next pitch.
                        if (Opening.VS_2P)
                            yield return new WaitForSeconds(2f);
                        shootSwitch = true;
                    }
                }
                else if (!Omote)
                {
                    if (OutCnt <= 2)
                        audioSource.PlayOneShot(OutSE);
                    if (OutCnt == 3)
                    {
                        // Bottom half over: Inning advances first, and the end check compares it
                        // against InningMAX.
                        ActionLabel.text = "<color=#000088>THE INNING IS OVER!!</color>";
                        audioSource.PlayOneShot(ChangeSE);
                        StartCoroutine(DeleteActionLabel());
                        OutCnt = 0;
                        Omote = true;
                        Inning++;
                        InitBase();
                        // Past the last inning the game ends unless the score is tied. Example:
                        // with InningMAX 9 Inning becomes 10, so 4–4 starts the top of the 10th
                        // and 4–5 ends the game. Inning is then set back to 9 for the final
                        // display.
                        if (Inning > InningMAX && TopScore != BottomScore)
                        {
                            Omote = false;
                            Inning = InningMAX;
                            ActionLabel.text = "<color=#cccc00>GAME OVER!</color>";
                            InitBase();
                            Base[1] = false;
                            PlayFlg = false;
                            Ball.SetActive(false);
                            DrawRunner();
                            EndGame();
                        }
                        if (Opening.VS_2P)
                            yield return new WaitForSeconds(2f);
                        shootSwitch = true;
                    }
                }
            }
            // This line is reached whether or not the strike ended the half; in two-player mode it
            // runs only after the wait above.
            shootSwitch = true;
        }
        // Fielded out: the same half-inning and end rules as the strikeout path, and the strike
        // count resets for the next batter.
        if (collision.gameObject.tag == "Out")
        {
            // Unlike the strikeout path, this check comes before the increment, so OutSE also
            // plays on the third out, together with ChangeSE.
            if (OutCnt <= 2)
                audioSource.PlayOneShot(OutSE);
            ActionLabel.text = "<color=#770000>OUT!</color>";
            StartCoroutine(DeleteActionLabel());
            OutCnt++;
            Strike = 0;
            if (OutCnt == 3)
            {
                if (Omote)
                {
                    audioSource.PlayOneShot(ChangeSE);
                    ActionLabel.text = "<color=#880000>CHANGE OF SIDE!!</color>";
                    StartCoroutine(DeleteActionLabel());
                    OutCnt = 0;
                    InitBase();
                    Base[0] = false;
                    Base[1] = true;
                    DrawRunner();
                    if (Inning >= InningMAX && BottomScore > TopScore)
                    {
                        ActionLabel.text = "<color=#cccc00>GAME OVER!</color>";
                        InitBase();
                        Omote = true;
                        Base[1] = false;
                        PlayFlg = false;
                        Ball.SetActive(false);
                        DrawRunner();
                        EndGame();
                    }
                    else
                    {
                        Omote = false;
                        InitBase();
                        Base[0] = false;
                        Base[1] = true;
                        DrawRunner();
                    }
                    if (Opening.VS_2P)
                        yield return new WaitForSeconds(2f);
                    shootSwitch = true;
                }
                else if (!Omote)
                {
                    audioSource.PlayOneShot(ChangeSE);
                    ActionLabel.text = "<color=#000088>THE INNING IS OVER!!</color>";
                    StartCoroutine(DeleteActionLabel());
                    OutCnt = 0;
                    Omote = true;
                    Inning++;
                    InitBase();
                    Base[0] = false;
                    Base[1] = true;
                    // Same extra-inning rule as the strikeout path: the game ends past InningMAX
                    // unless the score is tied.
                    if (Inning > InningMAX && TopScore != BottomScore)
                    {
                        Inning = InningMAX;
                        ActionLabel.text = "<color=#cccc00>GAME OVER!</color>";
                        Omote = false;
                        InitBase();
                        Base[1] = false;
                        PlayFlg = false;
                        Ball.SetActive(false);
                        DrawRunner();
                        EndGame();
                    }
                    if (Opening.VS_2P)
                        yield return new WaitForSeconds(2f);
                    shootSwitch = true;
                }
            }
            shootSwitch = true;
        }
        if (collision.gameObject.tag == "Fall")
        {
            audioSource.PlayOneShot(FallSE);
            ActionLabel.text = "FOUL BALL!";
            StartCoroutine(DeleteActionLabel());
            // A foul counts as a strike, but never the third: a foul on two strikes leaves the
            // count at two.
            Strike++;
            if (Strike == 3)
                Strike = 2;
            shootSwitch = true;
        }
        // Single: every runner, the batter included, moves up one index.
        if (collision.gameObject.tag == "Hit")
        {
            Strike = 0;
            audioSource.PlayOneShot(HitSE);
            ActionLabel.text = "<color=#008800>HIT!</color>";
            StartCoroutine(DeleteActionLabel());
            // The shift copies from the top down, 9 to 1, so no entry is copied twice. Example:
            // batter at 1 and runners at 2 and 4 end up at 2, 3 and 5, and index 5 scores one run
            // and is cleared.
            RunnerCnt = 9;
            while (RunnerCnt >= 1)
            {
                Base[RunnerCnt] = Base[RunnerCnt - 1];
                RunnerCnt--;
            }
            Base[0] = false;
            if (Base[5])
            {
                audioSource.PlayOneShot(GetPointSE);
                if (Omote)
                {
                    TopScore++;
                    Base[5] = false;
                }
                else if (!Omote)
                {
                    BottomScore++;
                    Base[5] = false;
                }
            }
            Base[0] = false;
            // The next batter takes index 1.
            Base[1] = true;
            DrawRunner();
            // Walk-off: in the bottom of the last scheduled inning or later, the game ends the
            // moment the home side goes ahead.
            if (Inning >= InningMAX && !Omote && BottomScore > TopScore)
            {
                ActionLabel.text = "<color=#cccc00>GAME OVER!</color>";
                InitBase();
                Omote = false;
                Base[1] = false;
                PlayFlg = false;
                Ball.SetActive(false);
                DrawRunner();
                DrawStartEnd();
                EndGame();
            }
            shootSwitch = true;
        }
        if (collision.gameObject.tag == "2BH")
        {
            Strike = 0;
            audioSource.PlayOneShot(HitSE);
            ActionLabel.text = "<color=#008800>2BASE HIT!</color>";
            StartCoroutine(DeleteActionLabel());
            // Two shifts: the batter ends on second (3) and a runner from first on third (4).
            // Runners from second and third land on 5 and 6 and both score.
            for (int i = 0; i < 2; i++)
            {
                RunnerCnt = 9;
                while (RunnerCnt >= 1)
                {
                    Base[RunnerCnt] = Base[RunnerCnt - 1];
                    RunnerCnt--;
                }
                Base[0] = false;
            }
            // Indices 5 and 6 are the only ones a two-place shift can push past third.
            for (int j = 6; j >= 5; j--)
            {
                if (Base[j])
                {
                    audioSource.PlayOneShot(GetPointSE);
                    if (Omote)
                    {
                        TopScore++;
                        Base[j] = false;
                    }
                    else if (!Omote)
                    {
                        BottomScore++;
                        Base[j] = false;
                    }
                }
            }
            // DrawRunner does not read index 1, so placing the next batter after the redraw
            // changes nothing on screen.
            DrawRunner();
            Base[1] = true;
            if (Inning >= InningMAX && !Omote && BottomScore > TopScore)
            {
                ActionLabel.text = "<color=#cccc00>GAME OVER!</color>";
                InitBase();
                Omote = false;
                Base[1] = false;
                PlayFlg = false;
                Ball.SetActive(false);
                DrawRunner();
                DrawStartEnd();
                EndGame();
            }
            shootSwitch = true;
        }
        if (collision.gameObject.tag == "3BH")
        {
            Strike = 0;
            audioSource.PlayOneShot(HitSE);
            ActionLabel.text = "<color=#008800>3BASE HIT!</color>";
            StartCoroutine(DeleteActionLabel());
            // Three shifts put the batter on third (4) and every earlier runner on 5–7, and all of
            // them score.
            for (int k = 0; k < 3; k++)
            {
                RunnerCnt = 9;
                while (RunnerCnt >= 1)
                {
                    Base[RunnerCnt] = Base[RunnerCnt - 1];
                    RunnerCnt--;
                }
                Base[0] = false;
            }
            for (int l = 7; l >= 5; l--)
            {
                if (Base[l])
                {
                    audioSource.PlayOneShot(GetPointSE);
                    if (Omote)
                    {
                        TopScore++;
                        Base[l] = false;
                    }
                    else if (!Omote)
                    {
                        BottomScore++;
                        Base[l] = false;
                    }
                }
            }
            Base[1] = true;
            DrawRunner();
            if (Inning >= InningMAX && !Omote && BottomScore > TopScore)
            {
                ActionLabel.text = "<color=#cccc00>GAME OVER!</color>";
                InitBase();
                StartCoroutine(DeleteActionLabel());
                Omote = false;
                Base[1] = false;
                PlayFlg = false;
                Ball.SetActive(false);
                DrawRunner();
                DrawStartEnd();
                EndGame();
            }
            shootSwitch = true;
        }
        if (collision.gameObject.tag == "HR")
        {
            Strike = 0;
            audioSource.PlayOneShot(HRSE);
            // RunnerCnt counts the runners on first to third before any shift and picks the
            // banner: 0 solo, 1 two-run, 2 three-run, 3 grand slam.
            RunnerCnt = 0;
            for (int m = 2; m <= 4; m++)
            {
                if (Base[m])
                    RunnerCnt++;
            }
            if (RunnerCnt == 0)
                ActionLabel.text = "<color=#008800>SOLO HOMERUN!</color>";
            if (RunnerCnt == 1)
                ActionLabel.text = "<color=#008800>2RUN HOMERUN!</color>";
            if (RunnerCnt == 2)
                ActionLabel.text = "<color=#008800>3RUN HOMERUN!</color>";
            if (RunnerCnt == 3)
                ActionLabel.text = "<color=#008800>GRAND SLAM!</color>";
            StartCoroutine(DeleteActionLabel());
            // Four shifts move the batter from 1 to 5 and a runner on third from 4 to 8, so
            // indices 5–8 cover every run. Example: with the bases loaded, runs land at 5, 6, 7
            // and 8, four in total.
            for (int shift = 0; shift < 4; shift++)
            {
                for (int n = 9; n >= 1; n--)
                    Base[n] = Base[n - 1];
                Base[0] = false;
            }
            for (int b = 8; b >= 5; b--)
            {
                if (Base[b])
                {
                    audioSource.PlayOneShot(GetPointSE);
                    if (Omote)
                    {
                        TopScore++;
                        Base[b] = false;
                    }
                    else if (!Omote)
                    {
                        BottomScore++;
                        Base[b] = false;
                    }
                }
            }
            // Bases are cleared and the new batter placed before the fireworks, so the display
            // updates at once.
            InitBase();
            int i;
            // Fireworks come 0.2–0.35 s apart: 4, 6, 8 or 12 bursts for 0 to 3 runners.
            // shootSwitch is set only after them, so 12 bursts hold the next pitch back by about
            // 2.4–4.2 s.
            if (RunnerCnt == 0)
            {
                i = 0;
                while (i < 4)
                {
                    yield return new WaitForSeconds(Random.Range(0.2f, 0.35f));
                    HR();
                    i++;
                }
            }
            if (RunnerCnt == 1)
            {
                i = 0;
                while (i < 6)
                {
                    yield return new WaitForSeconds(Random.Range(0.2f, 0.35f));
                    HR();
                    i++;
                }
            }
            if (RunnerCnt == 2)
            {
                i = 0;
                while (i < 8)
                {
                    yield return new WaitForSeconds(Random.Range(0.2f, 0.35f));
                    HR();
                    i++;
                }
            }
            if (RunnerCnt == 3)
            {
                i = 0;
                while (i < 12)
                {
                    yield return new WaitForSeconds(Random.Range(0.2f, 0.35f));
                    HR();
                    i++;
                }
            }

            // The walk-off check comes after the fireworks, so they finish before game over.
            if (Inning >= InningMAX && !Omote && BottomScore > TopScore)
            {
                InitBase();
                ActionLabel.text = "<color=#cccc00>GAME OVER!</color>";
                Omote = false;
                Base[1] = false;
                PlayFlg = false;
                Ball.SetActive(false);
                DrawRunner();
                DrawStartEnd();
                EndGame();
            }

            shootSwitch = true;
        }
    }

    /// <summary>
    /// Clears whatever ActionLabel shows 2.5 s after the call, not only the text set with it, so a
    /// message written soon after an earlier call can vanish sooner.
    /// </summary>
    private IEnumerator DeleteActionLabel()
    {
        yield return new WaitForSeconds(2.5f);
        ActionLabel.text = "";
    }

    private void HR()
    {
        // The integer Random.Range excludes its top value, so x is 10–209, y 55–84 and z 250–279.
        // effect is 0–3 and picks one of the four prefabs.
        int posX = Random.Range(10, 210);
        int posY = Random.Range(55, 85);
        int posZ = Random.Range(250, 280);
        int effect = Random.Range(0, 4);
        audioSourceHR.PlayOneShot(HanabiSE);
        if (effect == 0)
            gObj1 = Instantiate(HREffct1, new Vector3(posX, posY, posZ), Quaternion.identity);
        if (effect == 1)
            gObj2 = Instantiate(HREffct2, new Vector3(posX, posY, posZ), Quaternion.identity);
        if (effect == 2)
            gObj3 = Instantiate(HREffct3, new Vector3(posX, posY, posZ), Quaternion.identity);
        if (effect == 3)
            gObj4 = Instantiate(HREffct4, new Vector3(posX, posY, posZ), Quaternion.identity);
        // Each spawned instance is destroyed 3 s after it appears.
        if (effect == 0)
            Destroy(gObj1, 3f);
        if (effect == 1)
            Destroy(gObj2, 3f);
        if (effect == 2)
            Destroy(gObj3, 3f);
        if (effect == 3)
            Destroy(gObj4, 3f);
    }

    private void GameSet()
    {
        // The Ending scene is loaded by name.
        SceneManager.LoadScene("Ending");
    }

    private void DrawText()
    {
        // The ball count is always drawn empty; only strikes and outs are tracked.
        BLabel.text = "B<size=70><color=#000000>●●●</color></size>";
        // Strike and OutCnt only take 0–2 here, because the handlers reset either one to 0 as soon
        // as it reaches 3.
        if (Strike == 0)
            SLabel.text = "S<size=70><color=#000000>●●</color></size>";
        if (Strike == 1)
            SLabel.text = "S<size=70><color=#cccc00>●</color><color=#000000>●</color></size>";
        if (Strike == 2)
            SLabel.text = "S<size=70><color=#cccc00>●●</color></size>";
        if (OutCnt == 0)
            OLabel.text = "O<size=70><color=#000000>●●</color></size>";
        if (OutCnt == 1)
            OLabel.text = "O<size=70><color=#cc0000>●</color><color=#000000>●</color></size>";
        if (OutCnt == 2)
            OLabel.text = "O<size=70><color=#cc0000>●●</color></size>";
        ScoreLabel.text = "<color=#770000>O </color>" + TopScore + " - " + BottomScore + "<color=#000077> I</color>";
        if (Omote && Inning == 1)
            InningLabel.text = "<color=#770000>[TOP] </color>\n 1st INNING";
        if (!Omote && Inning == 1)
            InningLabel.text = "<color=#000077>[BOTTOM] </color>\n 1st INNING";
        if (Omote && Inning == 2)
            InningLabel.text = "<color=#770000>[TOP] </color>\n 2nd INNING";
        if (!Omote && Inning == 2)
            InningLabel.text = "<color=#000077>[BOTTOM] </color>\n 2nd INNING";
        if (Omote && Inning == 3)
            InningLabel.text = "<color=#770000>[TOP] </color>\n 3rd INNING";
        if (!Omote && Inning == 3)
            InningLabel.text = "<color=#000077>[BOTTOM] </color>\n 3rd INNING";
        if (Omote && Inning > 3)
            InningLabel.text = "<color=#770000>[TOP] </color>\n " + Inning + "th INNING";
        if (!Omote && Inning > 3)
            InningLabel.text = "<color=#000077>[BOTTOM] </color>\n " + Inning + "th INNING";
        // Two-player mode: 1P bats in the top half and 2P in the bottom.
        if (Opening.VS_2P)
        {
            if (Omote)
                AttackLabel.text = "<color=#990000>1P</color>\n BATTING!";
            if (!Omote)
                AttackLabel.text = "<color=#000099>2P</color>\n BATTING!";
        }
        else
        {
            // Single-player: TOPorBottom marks the half the player bats in. The other half names
            // the computer with its ModeSelect level, and the DEVIL level is shown as EXPERT.
            if (TOPorBottom.IsTop && Omote)
                AttackLabel.text = "<color=#990000>YOU</color>\n BATTING!";
            if (TOPorBottom.IsTop && !Omote && ModeSelect.CPU_Mode == (int)ModeSelect.CPU_LV.EASY)
                AttackLabel.text = "<color=#000099>CPU[EASY]</color>\n BATTING!";
            if (TOPorBottom.IsTop && !Omote && ModeSelect.CPU_Mode == (int)ModeSelect.CPU_LV.NORMAL)
                AttackLabel.text = "<color=#000099>CPU[NORMAL]</color>\n BATTING!";
            if (TOPorBottom.IsTop && !Omote && ModeSelect.CPU_Mode == (int)ModeSelect.CPU_LV.HARD)
                AttackLabel.text = "<color=#000099>CPU[HARD]</color>\n BATTING!";
            if (TOPorBottom.IsTop && !Omote && ModeSelect.CPU_Mode == (int)ModeSelect.CPU_LV.DEVIL)
                AttackLabel.text = "<color=#000099>CPU[EXPERT]</color>\n BATTING!";
            if (TOPorBottom.IsBottom && !Omote)
                AttackLabel.text = "<color=#000099>YOU</color>\n BATTING!";
            if (TOPorBottom.IsBottom && Omote && ModeSelect.CPU_Mode == (int)ModeSelect.CPU_LV.EASY)
                AttackLabel.text = "<color=#990000>CPU[EASY]</color>\n BATTING!";
            if (TOPorBottom.IsBottom && Omote && ModeSelect.CPU_Mode == (int)ModeSelect.CPU_LV.NORMAL)
                AttackLabel.text = "<color=#990000>CPU[NORMAL]</color>\n BATTING!";
            if (TOPorBottom.IsBottom && Omote && ModeSelect.CPU_Mode == (int)ModeSelect.CPU_LV.HARD)
                AttackLabel.text = "<color=#990000>CPU[HARD]</color>\n BATTING!";
            if (TOPorBottom.IsBottom && Omote && ModeSelect.CPU_Mode == (int)ModeSelect.CPU_LV.DEVIL)
                AttackLabel.text = "<color=#990000>CPU[EXPERT]</color>\n BATTING!";
        }
    }

    private void InitBase()
    {
        // Resets the track: every index false, then the batter at 1, then a redraw.
        for (int i = 0; i < 10; i++)
            Base[i] = false;
        Base[1] = true;
        DrawRunner();
    }

    private void DrawRunner()
    {
        // Only the batting side is shown: its batter, its bat and the runner figures matching
        // Base[2..4]. The fielding side's runners are hidden.
        if (PlayFlg)
        {
            if (Omote)
            {
                PBatter.SetActive(true);
                PBat.SetActive(true);
                EBatter.SetActive(false);
                EBat.SetActive(false);
            }
            if (!Omote)
            {
                PBatter.SetActive(false);
                PBat.SetActive(false);
                EBatter.SetActive(true);
                EBat.SetActive(true);
            }
            // All runners of the batting side are switched on here, and the checks below switch
            // off the figure for each empty base.
            if (Omote)
            {
                PRunner1B.SetActive(true);
                PRunner2B.SetActive(true);
                PRunner3B.SetActive(true);
                ERunner1B.SetActive(false);
                ERunner2B.SetActive(false);
                ERunner3B.SetActive(false);
            }
            if (!Omote)
            {
                ERunner1B.SetActive(true);
                ERunner2B.SetActive(true);
                ERunner3B.SetActive(true);
                PRunner1B.SetActive(false);
                PRunner2B.SetActive(false);
                PRunner3B.SetActive(false);
            }
            if (Base[2] && Omote)
                PRunner1B.SetActive(true);
            if (!Base[2] && Omote)
                PRunner1B.SetActive(false);
            if (Base[3] && Omote)
                PRunner2B.SetActive(true);
            if (!Base[3] && Omote)
                PRunner2B.SetActive(false);
            if (Base[4] && Omote)
                PRunner3B.SetActive(true);
            if (!Base[4] && Omote)
                PRunner3B.SetActive(false);
            if (Base[2] && !Omote)
                ERunner1B.SetActive(true);
            if (!Base[2] && !Omote)
                ERunner1B.SetActive(false);
            if (Base[3] && !Omote)
                ERunner2B.SetActive(true);
            if (!Base[3] && !Omote)
                ERunner2B.SetActive(false);
            if (Base[4] && !Omote)
                ERunner3B.SetActive(true);
            if (!Base[4] && !Omote)
                ERunner3B.SetActive(false);
        }
        // With play off, during the intro and after game over, every batter, bat and runner is
        // hidden.
        if (!PlayFlg)
        {
            PBatter.SetActive(false);
            PBat.SetActive(false);
            EBatter.SetActive(false);
            EBat.SetActive(false);
            PRunner1B.SetActive(false);
            PRunner2B.SetActive(false);
            PRunner3B.SetActive(false);
            ERunner1B.SetActive(false);
            ERunner2B.SetActive(false);
            ERunner3B.SetActive(false);
        }
    }
}
