// The example host: it does the engine's part and no more. It points the engine stand-in at the data
// folder, says what each scene the game loads holds (scenes are engine assets, so their objects are
// made here, each with blank children for the references its scripts declare), loads the boot scene
// and runs frames until the game quits or the frame limit, echoing the game's log; at the end it names
// the screens left open.
//
//   dotnet run --project host [-- --frames N] [--data DIR]
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

public static class Program
{
    static int Main(string[] args)
    {
        int frames = int.MaxValue;
        string data = "data";
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--frames") frames = int.Parse(args[++i]);
            else if (args[i] == "--data") data = args[++i];
        }
        EngineLoop.DataRoot = data;
        EngineLoop.LogWriter = Console.Out;
        RegisterScenes();
        SceneManager.LoadScene(BootScene);
        int ran = EngineLoop.Run(frames);
        Console.WriteLine(EngineLoop.QuitRequested ? "The game quit after " + ran + " frames." : "Stopped after " + ran + " frames.");
        foreach (UISystem.UIBehavior screen in UnityEngine.Object.FindObjectsOfType<UISystem.UIBehavior>())
        {
            Console.WriteLine("Open screen: " + screen.GetType().Name);
        }
        return 0;
    }

    public const string BootScene = "Boot";

    /// <summary>What each scene the game loads holds.</summary>
    public static void RegisterScenes()
    {
        // The boot scene: the object the game starts from, and the one its coroutines run on.
        EngineLoop.RegisterScene(BootScene, () =>
        {
            Placeholders.Create("GlobalCoroutine", typeof(GlobalCoroutine));
            Placeholders.Create("GameStart", typeof(GameStart));
        });
        // The opening scene (wide and 4:3 layouts): the loading driver, the frame driver, the level
        // loader, the camera and the 2D/3D UI roots holding every window's behaviour.
        EngineLoop.RegisterScene(SceneConfig.OpeningScene, BuildOpeningScene);
        EngineLoop.RegisterScene(SceneConfig.OpeningScene_n, BuildOpeningScene);
        // The login and hall levels: their art is engine assets; the UI stays on the kept roots.
        EngineLoop.RegisterScene(SceneConfig.LoginScene, () => { });
        EngineLoop.RegisterScene(SceneConfig.HallScene, () => { });
    }

    static void BuildOpeningScene()
    {
        GameObject camera = Placeholders.Create("Main Camera", typeof(Camera));
        camera.tag = "MainCamera";
        Placeholders.Create("EventMonitor", typeof(GameBase.EventMonitor));
        Placeholders.Create("LevelLoader", typeof(GameBase.LevelLoader));
        GameBase.Loading loading = Placeholders.Create("Loading", typeof(GameBase.Loading)).GetComponent<GameBase.Loading>();
        // A window is a BehaviourLocator<window, behaviour>; its behaviour is what the scene holds.
        Type[] behaviours = typeof(UISystem.UIBehavior).Assembly.GetTypes()
            .Select(t => t.BaseType)
            .Where(b => b != null && b.IsGenericType && b.GetGenericTypeDefinition() == typeof(Gameplay.BehaviourLocator<,>))
            .Select(b => b.GetGenericArguments()[1]).Where(t => !t.IsGenericParameter).Distinct()
            .OrderBy(t => t.FullName, StringComparer.Ordinal).ToArray();
        foreach (Type behaviour in behaviours)
        {
            Placeholders.Create(behaviour.Name, behaviour).transform.SetParent(loading.GameUIRoot2D.transform, false);
        }
    }
}
