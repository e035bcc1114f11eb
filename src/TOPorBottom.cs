using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TOPorBottom : MonoBehaviour
{
    public AudioClip ClickSE;
    public AudioSource audioSource;

    public static bool IsTop;
    public static bool IsBottom;

    // Start is called before the first frame update
    void Start()
    {
        // Both flags are cleared on entry so a side left over from the last game cannot stay set
        // alongside the new choice.
        IsTop = false;
        IsBottom = false;
    }

    public void Click_TOP()
    {
        IsTop = true;
        IsBottom = false;
        audioSource.PlayOneShot(ClickSE);
        // Only one flag is true: a second click before the scene loads leaves the last choice.
        Invoke("PlayBall", 0.5f);
    }

    public void Click_Bottom()
    {
        IsBottom = true;
        IsTop = false;
        audioSource.PlayOneShot(ClickSE);
        Invoke("PlayBall", 0.5f);
    }

    public void Click_RETURN()
    {
        audioSource.PlayOneShot(ClickSE);
        // Going back keeps VS_2P false and keeps the chosen CPU_Mode until it is picked again.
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
