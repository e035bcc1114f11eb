/*
 * Shows the final score and the result of a finished match, then lets the player start another.
 * Start reads static state left by other scenes: the score totals in DeleteBall, the mode flag in
 * Opening, the side in TOPorBottom and the level in ModeSelect. Each click handler zeroes the
 * scores, sets the mode flag, plays a click and loads the next scene half a second later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Ending : MonoBehaviour
{
    public AudioClip ClickSE;
    public AudioSource audioSource;
    
    public Text label;
    public Text ScoreLabel;
    public Text ResultLabel;

    void Start()
    {
        // Rich-text tags colour only the two side marks; for scores 3 and 5 the label reads "Ｏ 3 -
        // 5 Ⅰ" with Ｏ in red and Ⅰ in blue.
        this.ScoreLabel.text = "<color=#aa0000>Ｏ </color>" + DeleteBall.TopScore.ToString() + " - " + DeleteBall.BottomScore.ToString()　+ "<color=#0000cc> Ⅰ</color>";
        this.label.text = "PLAY AGAIN?";

        // 2人対戦だったときの判定
        if (Opening.VS_2P == true)
        {
            // 結果判定
            if (DeleteBall.TopScore > DeleteBall.BottomScore)
            {
                // TopScore belongs to 1P and BottomScore to 2P; on a tie neither branch runs and
                // ResultLabel keeps its scene text.
                this.ResultLabel.text = "<color=#aa0000>1P WON!</color>";

            }
            else if (DeleteBall.TopScore < DeleteBall.BottomScore)
            {
                this.ResultLabel.text = "<color=#0000cc>2P WON!</color>";
            }
        }
        // CPU対戦だったときの判定
        else if(Opening.VS_2P == false)
        {
            // 結果判定　勝つ
            if( (TOPorBottom.IsTop == true && DeleteBall.TopScore > DeleteBall.BottomScore) || (TOPorBottom.IsBottom == true && DeleteBall.TopScore < DeleteBall.BottomScore))
            {
                // The player wins when the side picked in TOPorBottom has the higher score; the
                // four separate checks each test one CPU_Mode value, and DEVIL is shown as EXPERT.
                if(ModeSelect.CPU_Mode == (int)ModeSelect.CPU_LV.EASY)
                {
                    this.ResultLabel.text = "YOU WON TO CPU[EASY]";

                }
                if (ModeSelect.CPU_Mode == (int)ModeSelect.CPU_LV.NORMAL)
                {
                    this.ResultLabel.text = "YOU WON TO CPU[NORMAL]";

                }
                if (ModeSelect.CPU_Mode == (int)ModeSelect.CPU_LV.HARD)
                {
                    this.ResultLabel.text = "YOU WON TO CPU[HARD]";

                }
                if (ModeSelect.CPU_Mode == (int)ModeSelect.CPU_LV.DEVIL)
                {
                    this.ResultLabel.text = "YOU WON TO CPU[EXPERT]! WONDERFUL!";
                    
                }

            }
            // 結果判定　負ける
            else if ( (TOPorBottom.IsTop == false && DeleteBall.TopScore > DeleteBall.BottomScore) || (TOPorBottom.IsBottom == false && DeleteBall.TopScore < DeleteBall.BottomScore))
            {
                if (ModeSelect.CPU_Mode == (int)ModeSelect.CPU_LV.EASY)
                {
                    this.ResultLabel.text = "YOU LOST TO CPU[EASY]";
                    
                }
                if (ModeSelect.CPU_Mode == (int)ModeSelect.CPU_LV.NORMAL)
                {
                    this.ResultLabel.text = "YOU LOST TO CPU[NORMAL]";
                    
                }
                if (ModeSelect.CPU_Mode == (int)ModeSelect.CPU_LV.HARD)
                {
                    this.ResultLabel.text = "YOU LOST TO CPU[HARD]";
                    
                }
                if (ModeSelect.CPU_Mode == (int)ModeSelect.CPU_LV.DEVIL)
                {
                    this.ResultLabel.text = "YOU LOST TO CPU[EXPERT]";
                    
                }
            }
            
        }
    }

    public void Click_2P()
    {
        Opening.VS_2P = true;
        DeleteBall.TopScore = 0;
        DeleteBall.BottomScore = 0;
        audioSource.PlayOneShot(ClickSE);
        // Zeroing the scores first makes the next match start at 0-0; the 0.5 s delay lets the
        // click sound play before LoadScene replaces this scene, and Invoke finds PlayBall by its
        // exact name.
        Invoke("PlayBall", 0.5f);
    }

    public void Click_CPU()
    {
        Opening.VS_2P = false;
        DeleteBall.TopScore = 0;
        DeleteBall.BottomScore = 0;
        audioSource.PlayOneShot(ClickSE);
        // A CPU rematch goes back through level choice, so CPU_Mode and the side are picked again.
        Invoke("ModeSELECT", 0.5f);
    }

    void PlayBall()
    {
        SceneManager.LoadScene("BaseBall");
    }

    void ModeSELECT()
    {
        SceneManager.LoadScene("ModeSelect");
    }
}
