using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program as the host does, with its saved data in a folder of its own.
public abstract class Play : IDisposable
{
    protected Play()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
    }

    public void Dispose()
    {
        Directory.Delete(Application.persistentDataPath, true);
    }

    protected static int Scene => SceneManager.GetActiveScene().buildIndex;
    protected static Transform Train => GameObject.Find("Train").transform;

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static string Text(string name)
    {
        return Find<Text>(name).text;
    }

    // A new start of the program, run on to the menu.
    protected static SceanManager Menu(int screenHeight = 720)
    {
        Host.Start(screenHeight);
        Host.Wait(3.1f);
        return Find<SceanManager>("SceanManager");
    }

    // From a new start into the saved level; the tutorials count as closed before, unless asked for.
    protected static PlayerController Level(bool tutorials = false, int screenHeight = 720)
    {
        if (!tutorials)
        {
            foreach (string flag in new[] { "instCount", "instSignalCount", "instStopCount", "instHornCount" }) PlayerPrefs.SetInt(flag, 1);
        }
        Menu(screenHeight);
        Host.Press("PlayBtn");
        Host.Wait(1.1f);
        return Find<PlayerController>("Train");
    }

    // Drives at that throttle until the train is at x, or the game holds time.
    protected static void DriveTo(float x, int throttle)
    {
        Host.Command("throttle " + throttle);
        for (int frame = 0; frame < 3000 && Train.position.x < x && Time.timeScale > 0; frame++) Host.Wait(Host.FrameTime);
    }

    protected static void StopAt(float x, int throttle)
    {
        DriveTo(x, throttle);
        Host.Press("BreakBtn");
        Host.Wait(2);
    }
}
