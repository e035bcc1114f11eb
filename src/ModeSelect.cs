/*
 * Lets the player pick a CPU difficulty, stores it as the integer value of CPU_LV in the static
 * CPU_Mode, and after a short delay loads the side-choice scene; the return button goes back to
 * the opening scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ModeSelect : MonoBehaviour
{
    public AudioClip ClickSE;
    public AudioSource audioSource;
    
    public Text label;

    /// <summary>
    /// Static, so SwingBat and Ending can still read it in later scenes; holds (int)CPU_LV, so EASY
    /// is 0 and DEVIL is 3.
    /// </summary>
    public static int CPU_Mode;
    

    void Start()
    {
        this.label.text = "Choose <color=#000077>CPU</color> difficulty";
    }

    //ボタンが押された
    public void Click_EASY()
    {
        CPU_Mode = (int)CPU_LV.EASY;
        audioSource.PlayOneShot(ClickSE);
        Invoke("TOPorBOTTOM", 0.5f);
    }

    //ボタンが押された
    public void Click_NORMAL()
    {
        CPU_Mode = (int)CPU_LV.NORMAL;
        audioSource.PlayOneShot(ClickSE);
        Invoke("TOPorBOTTOM", 0.5f);
    }

    public void Click_HARD()
    {
        CPU_Mode = (int)CPU_LV.HARD;
        audioSource.PlayOneShot(ClickSE);
        Invoke("TOPorBOTTOM", 0.5f);
    }

    public void Click_DEVIL()
    {
        CPU_Mode = (int)CPU_LV.DEVIL;
        audioSource.PlayOneShot(ClickSE);
        Invoke("TOPorBOTTOM", 0.5f);
    }

    //ボタンが押された
    public void Click_RETURN()
    {
        audioSource.PlayOneShot(ClickSE);
        Invoke("Opening", 0.5f);
    }

    void Opening()
    {
        SceneManager.LoadScene("Opening");
    }

    void TOPorBOTTOM()
    {
        SceneManager.LoadScene("TOPorBottom");
    }

    public enum CPU_LV
    {
        EASY,
        NORMAL,
        HARD,
        DEVIL
    }
}
