using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using WelriDor.U3DJapaneseFont.Demo;

/// <summary>
/// Builds each scene's objects in code, as the scene files would: scripts' fields are filled by name, and a field
/// still empty gets a new object of that name. Art is a blank placeholder.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.Register("Opening", delegate { Script<Opening>("Opening"); });
        Engine.Register("ModeSelect", delegate { Script<ModeSelect>("ModeSelect"); });
        Engine.Register("TOPorBottom", delegate { Script<TOPorBottom>("TOPorBottom"); });
        Engine.Register("Ending", delegate { Script<Ending>("Ending"); });
        Engine.Register("SampleScene", delegate { Script<SampleScene>("SampleScene"); });
        Engine.Register("BaseBall", BaseBall);
    }

    private static void BaseBall()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(105.3f, 29.5f, 178.3f);

        GameObject ball = new GameObject("Ball");
        ball.transform.position = new Vector3(112.8f, 0.5f, 74.5f);
        ball.AddComponent<Rigidbody>();
        DeleteBall game = ball.AddComponent<DeleteBall>();
        // These fields are set before Wire runs, and Wire skips fields that are not null, so Ball,
        // PBat and EBat keep these objects instead of getting new empty ones.
        game.Ball = ball;
        game.PBat = Bat("PBat", ball);
        game.EBat = Bat("EBat", ball);
        Wire(game);

        // Each object is named after its tag, so "ball HR" hits the object tagged HR.
        foreach (string tag in new string[] { "Catcher", "Out", "Fall", "Hit", "2BH", "3BH", "HR", "Ground" })
            new GameObject(tag).tag = tag;
    }

    private static GameObject Bat(string name, GameObject ball)
    {
        GameObject bat = new GameObject(name);
        // Both bats carry the tag Bat, but PBat is created first, so "ball Bat" always hits PBat.
        bat.tag = "Bat";
        SwingBat swing = bat.AddComponent<SwingBat>();
        swing.Ball = ball;
        swing.Batter = bat;
        return bat;
    }

    private static void Script<T>(string name) where T : MonoBehaviour
    {
        Wire(new GameObject(name).AddComponent<T>());
    }

    private static void Wire(MonoBehaviour script)
    {
        // Only public instance fields are filled; any other field keeps its value.
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.GetValue(script) != null)
                continue;
            // Only these four field types get a value here; fields of any other type stay null or
            // zero. Each new GameObject joins the loaded scene because its constructor adds itself
            // to Engine.objects.
            if (field.FieldType == typeof(AudioClip))
                field.SetValue(script, new AudioClip { name = field.Name });
            else if (field.FieldType == typeof(GameObject))
                field.SetValue(script, new GameObject(field.Name));
            else if (field.FieldType == typeof(Text) || field.FieldType == typeof(AudioSource))
                field.SetValue(script, new GameObject(field.Name).AddComponent(field.FieldType));
        }
    }
}
