/*
 * Drives the bat each physics step, either from the mouse or from a simple CPU routine.
 * FixedUpdate picks who controls the bat from the two-player flag, the side the player chose and
 * DeleteBall.Omote. Swing and Modosu turn Batter in SwingSpeed steps and track the total angle in
 * r_sum, capped near r_max and floored at zero. The CPU path picks a random trigger window in ball
 * z once per AISflg cycle, sized by difficulty, ball speed and score, then swings while the ball
 * is inside it. PSflg and AISflg are both set true in Start and cleared after their first use.
 */
using UnityEngine;

public class SwingBat : MonoBehaviour
{
    public float SwingSpeed = 20f;

    private Rigidbody rb;
    /// <summary>
    /// Running swing angle in degrees; static, so it is shared by every SwingBat instance.
    /// </summary>
    private static float r_sum;
    /// <summary>
    /// Swing keeps adding while r_sum &lt;= r_max, so with SwingSpeed 20 the bat stops at 240
    /// degrees: 220 still passes the check and adds one last step.
    /// </summary>
    private float r_max = 225f;

    private float pos_z;
    
    public GameObject Ball;
    public GameObject Batter;

    public static bool PSflg;
    public static bool AISflg;

    /// <summary>
    /// Ball z at which the CPU starts its swing; zMin is set 7 below it, and the CPU swings only
    /// while ball z lies between the two.
    /// </summary>
    private float zMax;
    private float zMin;

    /// <summary>
    /// Rotation of this object at Start, restored whenever PSflg or AISflg triggers a reset.
    /// </summary>
    private Quaternion InitRot;


    // Start is called before the first frame update
    void Start()
    {
        this.rb = GetComponent<Rigidbody>();
        r_sum = 0;

        this.InitRot = this.transform.rotation;

        AISflg = true;
        PSflg = true;
    }

    void FixedUpdate()
    {
        pos_z = Ball.transform.position.z;

        // In two-player mode the mouse drives the bat on every turn, for both sides.
        if (Opening.VS_2P == true)
        {
            // First step after PSflg is set: restore the starting rotation and zero r_sum, then
            // clear the flag so this runs once.
            if (PSflg == true)
            {
                this.transform.rotation = InitRot;
                r_sum = 0f;
                PSflg = false;
            }

            // Holding the left button swings one step per FixedUpdate; releasing it winds the bat
            // back the same way.
            if (Input.GetMouseButton(0))
            {
                Swing();
            }
            else if (Input.GetMouseButton(0) == false)
            {
                Modosu();
            }
        }
        else if(Opening.VS_2P == false)
        {
            // With a CPU opponent the human bats when the chosen side matches DeleteBall.Omote
            // (top with Omote true, bottom with Omote false); the opposite pairing hands the bat
            // to AI_Code. If neither IsTop nor IsBottom is set, no branch runs and the bat stays
            // still.
            if( (TOPorBottom.IsTop == true && DeleteBall.Omote == true) || (TOPorBottom.IsBottom == true && DeleteBall.Omote == false))
            {
                if (PSflg == true)
                {
                    this.transform.rotation = InitRot;
                    r_sum = 0f;
                    PSflg = false;
                }

                if (Input.GetMouseButton(0))
                {
                    Swing();
                }
                else if (Input.GetMouseButton(0) == false)
                {
                    Modosu();
                }
            }
            else if( (TOPorBottom.IsTop == true && DeleteBall.Omote == false) || (TOPorBottom.IsBottom == true && DeleteBall.Omote == true) )
            {
                AI_Code();
            }
            
        }
            
        
    }

    void Swing()
    {
        // The check comes before the add, so the cap can be passed by up to one SwingSpeed step.
        if (r_sum <= r_max)
        {
            Batter.transform.Rotate(0f, SwingSpeed, 0f);
            r_sum += SwingSpeed;
        }
    }

    void Modosu()
    {
        // Turns back a full step, then clamps r_sum at zero, so if r_sum was below SwingSpeed the
        // bat turns slightly past its start.
        if (r_sum > 0)
        {
            Batter.transform.Rotate(0f, -SwingSpeed, 0f);
            r_sum -= SwingSpeed;
            if (r_sum < 0)
            {
                r_sum = 0;
            }
        }
    }

    void AI_Code()
    {
        // Setup runs once per AISflg cycle: reset the pose, pick zMax for the current level, set
        // zMin, then clear the flag so later steps only follow the window.
        if(AISflg == true)
        {
            this.transform.rotation = InitRot;
            r_sum = 0f;
            // Each level draws zMax from a band chosen by BallSpeed in four ranges between 2500
            // and 2699; a speed outside them keeps the last zMax, which is 0 before any pick.
            if (ModeSelect.CPU_Mode == (int)ModeSelect.CPU_LV.EASY)
            {
                if (DeleteBall.BallSpeed >= 2500 && DeleteBall.BallSpeed <= 2550)
                {
                    zMax = Random.Range(37.56f, 43.22f);
                }
                else if (DeleteBall.BallSpeed > 2550 && DeleteBall.BallSpeed <= 2600)
                {
                    zMax = Random.Range(37.56f, 44.17f);
                }
                else if (DeleteBall.BallSpeed > 2600 && DeleteBall.BallSpeed <= 2650)
                {
                    zMax = Random.Range(37.67f, 44.4f);
                }
                else if (DeleteBall.BallSpeed > 2650 && DeleteBall.BallSpeed <= 2699)
                {
                    zMax = Random.Range(37.7f, 44.19f);
                }

                // Once the CPU's own score reaches 5 (BottomScore if the player took top, TopScore
                // if bottom), the band widens to 36–46, loosening its timing.
                if (TOPorBottom.IsTop == true)
                {
                    if (DeleteBall.BottomScore >= 5)
                    {
                        zMax = Random.Range(36f, 46f);
                    }
                }
                else if (TOPorBottom.IsBottom == true)
                {
                    if (DeleteBall.TopScore >= 5)
                    {
                        zMax = Random.Range(36f, 46f);
                    }
                }
            }

            // NORMAL bands are 1.6 narrower than EASY around the same centre, e.g. 38.36–42.42
            // against 37.56–43.22 for speeds 2500–2550.
            if (ModeSelect.CPU_Mode == (int)ModeSelect.CPU_LV.NORMAL)
            {
                if (DeleteBall.BallSpeed >= 2500 && DeleteBall.BallSpeed <= 2550)
                {
                    zMax = Random.Range(38.36f, 42.42f);
                }
                else if (DeleteBall.BallSpeed > 2550 && DeleteBall.BallSpeed <= 2600)
                {
                    zMax = Random.Range(38.36f, 43.37f);
                }
                else if (DeleteBall.BallSpeed > 2600 && DeleteBall.BallSpeed <= 2650)
                {
                    zMax = Random.Range(38.47f, 43.6f);
                }
                else if (DeleteBall.BallSpeed > 2650 && DeleteBall.BallSpeed <= 2699)
                {
                    zMax = Random.Range(38.5f, 43.39f);
                }

                if (TOPorBottom.IsTop == true)
                {
                    // Once the CPU has 10 points it falls back to the wider EASY bands.
                    if (DeleteBall.BottomScore >= 10)
                    {
                        if (DeleteBall.BallSpeed >= 2500 && DeleteBall.BallSpeed <= 2550)
                        {
                            zMax = Random.Range(37.56f, 43.22f);
                        }
                        else if (DeleteBall.BallSpeed > 2550 && DeleteBall.BallSpeed <= 2600)
                        {
                            zMax = Random.Range(37.56f, 44.17f);
                        }
                        else if (DeleteBall.BallSpeed > 2600 && DeleteBall.BallSpeed <= 2650)
                        {
                            zMax = Random.Range(37.67f, 44.4f);
                        }
                        else if (DeleteBall.BallSpeed > 2650 && DeleteBall.BallSpeed <= 2699)
                        {
                            zMax = Random.Range(37.7f, 44.19f);
                        }
                    }
                }
                else if (TOPorBottom.IsBottom == true)
                {
                    if (DeleteBall.TopScore >= 10)
                    {
                        if (DeleteBall.BallSpeed >= 2500 && DeleteBall.BallSpeed <= 2550)
                        {
                            zMax = Random.Range(37.56f, 43.22f);
                        }
                        else if (DeleteBall.BallSpeed > 2550 && DeleteBall.BallSpeed <= 2600)
                        {
                            zMax = Random.Range(37.56f, 44.17f);
                        }
                        else if (DeleteBall.BallSpeed > 2600 && DeleteBall.BallSpeed <= 2650)
                        {
                            zMax = Random.Range(37.67f, 44.4f);
                        }
                        else if (DeleteBall.BallSpeed > 2650 && DeleteBall.BallSpeed <= 2699)
                        {
                            zMax = Random.Range(37.7f, 44.19f);
                        }
                    }
                }
            }

            if (ModeSelect.CPU_Mode == (int)ModeSelect.CPU_LV.HARD)
            {
                // HARD narrows each band by another 1.6, e.g. 39.16–41.62 at the slowest speeds.
                if (DeleteBall.BallSpeed >= 2500 && DeleteBall.BallSpeed <= 2550)
                {
                    zMax = Random.Range(39.16f, 41.62f);
                }
                else if (DeleteBall.BallSpeed > 2550 && DeleteBall.BallSpeed <= 2600)
                {
                    zMax = Random.Range(39.16f, 42.57f);
                }
                else if (DeleteBall.BallSpeed > 2600 && DeleteBall.BallSpeed <= 2650)
                {
                    zMax = Random.Range(39.27f, 42.8f);
                }
                else if (DeleteBall.BallSpeed > 2650 && DeleteBall.BallSpeed <= 2699)
                {
                    zMax = Random.Range(39.30f, 42.59f);
                }

                if (TOPorBottom.IsTop == true)
                {
                    // If the player leads by 5 or more while on top, or by 3 or more while on
                    // bottom, HARD switches to the DEVIL bands.
                    if (DeleteBall.TopScore >= DeleteBall.BottomScore + 5)
                    {
                        if (DeleteBall.BallSpeed >= 2500 && DeleteBall.BallSpeed <= 2550)
                        {
                            zMax = Random.Range(40.26f, 40.52f);
                        }
                        else if (DeleteBall.BallSpeed > 2550 && DeleteBall.BallSpeed <= 2600)
                        {
                            zMax = Random.Range(40.26f, 41.47f);
                        }
                        else if (DeleteBall.BallSpeed > 2600 && DeleteBall.BallSpeed <= 2650)
                        {
                            zMax = Random.Range(40.37f, 41.70f);
                        }
                        else if (DeleteBall.BallSpeed > 2650 && DeleteBall.BallSpeed <= 2699)
                        {
                            zMax = Random.Range(40.40f, 41.49f);
                        }
                    }
                }
                else if (TOPorBottom.IsBottom == true)
                {
                    if (DeleteBall.BottomScore >= DeleteBall.TopScore + 3)
                    {
                        if (DeleteBall.BallSpeed >= 2500 && DeleteBall.BallSpeed <= 2550)
                        {
                            zMax = Random.Range(40.26f, 40.52f);
                        }
                        else if (DeleteBall.BallSpeed > 2550 && DeleteBall.BallSpeed <= 2600)
                        {
                            zMax = Random.Range(40.26f, 41.47f);
                        }
                        else if (DeleteBall.BallSpeed > 2600 && DeleteBall.BallSpeed <= 2650)
                        {
                            zMax = Random.Range(40.37f, 41.70f);
                        }
                        else if (DeleteBall.BallSpeed > 2650 && DeleteBall.BallSpeed <= 2699)
                        {
                            zMax = Random.Range(40.40f, 41.49f);
                        }
                    }
                }
            }

            if (ModeSelect.CPU_Mode == (int)ModeSelect.CPU_LV.DEVIL)
            {
                // DEVIL uses the narrowest bands, as tight as 40.26–40.52 at the slowest speeds.
                if (DeleteBall.BallSpeed >= 2500 && DeleteBall.BallSpeed <= 2550)
                {
                    zMax = Random.Range(40.26f, 40.52f);
                }
                else if (DeleteBall.BallSpeed > 2550 && DeleteBall.BallSpeed <= 2600)
                {
                    zMax = Random.Range(40.26f, 41.47f);
                }
                else if (DeleteBall.BallSpeed > 2600 && DeleteBall.BallSpeed <= 2650)
                {
                    zMax = Random.Range(40.37f, 41.70f);
                }
                else if (DeleteBall.BallSpeed > 2650 && DeleteBall.BallSpeed <= 2699)
                {
                    zMax = Random.Range(40.40f, 41.49f);
                }
            }

            // Example: zMax 40.4 gives zMin 33.4; ball z 41 winds back, 37 swings, 32 winds back
            // again.
            zMin = zMax - 7f;

            AISflg = false;
        }
        // Outside the window the bat winds back, so the swing only advances while the ball is
        // inside it.
        if (pos_z > zMax)
        {
            Modosu();
        }
        else if (pos_z <= zMax && pos_z >= zMin)
        {
            Swing();
        }
        else if (pos_z < zMin)
        {
            Modosu();
        }
    }
}
