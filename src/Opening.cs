/*
 * Title scene where the player chooses two-player or CPU play; the choice is kept in the static
 * VS_2P, read later by SwingBat and Ending, and the next scene loads 0.5 s after the click sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Opening : MonoBehaviour
{
    public AudioClip ClickSE;
    public AudioSource audioSource;
    
    public Text label;

    public static bool VS_2P;
    


    void Start()
    {
        this.label.text = "Choose a mode";
    }

    //ボタンが押された
    public void Click_2P()
    {
        VS_2P = true;
        audioSource.PlayOneShot(ClickSE);
        Invoke("PlayBall", 0.5f);
    }

    //ボタンが押された
    public void Click_CPU()
    {
        VS_2P = false;
        audioSource.PlayOneShot(ClickSE);
        Invoke("ModeSelect", 0.5f);
    }

    void PlayBall()
    {
        SceneManager.LoadScene("BaseBall");
    }

    void ModeSelect()
    {
        SceneManager.LoadScene("ModeSelect");
    }
}
