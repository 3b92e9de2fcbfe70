// The start: does Unity's part for the game's scripts on this machine. It registers the three scenes the code
// names (0: permissions, 1: loading, "main"), builds their root objects as blanks (the art is missing), loads
// scene 0 and runs the frame loop on typed commands: tap <path>, type <path> <text>, wait <seconds>, show,
// pause, resume, quit.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each Register call pairs a scene index and name with a lambda that creates that scene's root
/// objects through Host.Blank; a null parent makes an object a root.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.Register(0, "init", () => Host.Blank("InitWebData", null, typeof(InitWebData)));
        SceneManager.Register(1, "loading", () =>
        {
            // The Canvas object carries its own CanvasScaler, while AsyncLoadScene and TDAAManager
            // get separate root objects.
            Host.Blank("Canvas", null, typeof(Canvas), typeof(CanvasScaler));
            Host.Blank("AsyncLoadScene", null, typeof(AsyncLoadScene));
            Host.Blank("TDAAManager", null, typeof(TDAAManager));
        });
        SceneManager.Register(2, "main", BuildMain);
    }

    /// <summary>
    /// Builds the main scene: camera and managers at the root, a canvas holding UIRoot, its layers
    /// and the Mask, and a Game object holding the find-differences controller and its tooltip.
    /// </summary>
    static void BuildMain()
    {
        Host.Blank("Camera", null, typeof(Camera));
        Host.Blank("GameManager", null, typeof(GameManager));
        var canvas = Host.Blank("Canvas", null, typeof(Canvas), typeof(CanvasScaler));
        var uiRoot = Host.Blank("UIRoot", canvas.transform);
        // The three layer children are created before UIRoot is added, so they already exist under
        // uiRoot when the component is attached.
        foreach (var layer in new[] { "Default", "Middle", "Top" }) Host.Blank(layer, uiRoot.transform);
        uiRoot.AddComponent<UIRoot>();
        Host.Blank("Mask", canvas.transform, typeof(Image)).tag = "Mask";

        var game = Host.Blank("Game");
        Host.Blank("texiao", game.transform);
        Host.Blank("winConditionTooltipParent", game.transform);
        var tooltip = Host.Blank("Tooltip", game.transform, typeof(Image), typeof(Button));
        Host.Blank("Text", tooltip.transform, typeof(Text));
        // With worldPositionStays false, SetParent keeps the object's local transform as created
        // rather than adjusting it to its old world position.
        var core = new GameObject("FindDifferentCoreCtr");
        core.transform.SetParent(game.transform, false);
        var ctr = core.AddComponent<FindDifferentCoreCtr>();
        ctr.Tooltip = tooltip.GetComponent<Button>();
        ctr.guanggao = Resources.Load<Sprite>("guanggao");
        ctr.moren = Resources.Load<Sprite>("moren");
        ctr.winConditionTooltipGrid = Host.Prefab("winConditionTooltipGrid", typeof(Image), typeof(Toggle));
        // Gives three levels, Level1 to Level3, needing 3, 4 and 5 differences.
        ctr.levlesDataConfig = Levels(3, 4, 5);

        var clickParent = Host.Blank("ContinuousClick", canvas.transform);
        Host.Blank("ContinuousClickHB", clickParent.transform, typeof(ContinuousClickHB));
        Host.Blank("BubbleManager", null, typeof(BubbleManager));
        Host.Blank("OnLineTimeManager", null, typeof(OnLineTimeManagerScript));
    }

    /// <summary>Blank levels: Testssss with WinNum n and an "area" of n difference spots, each with its twin as its child.</summary>
    static LevlesDataConfig Levels(params int[] spots)
    {
        var config = ScriptableObject.CreateInstance<LevlesDataConfig>();
        config.Levels = new List<GameObject>();
        foreach (int n in spots)
        {
            // The name counts the levels already added, so Levels(3, 4, 5) gives Level1 with
            // WinNum 3 and spot1 to spot3, then Level2 with 4 spots, then Level3 with 5.
            var level = Host.Prefab("Level" + (config.Levels.Count + 1));
            level.AddComponent<Testssss>().WinNum = n;
            var area = Host.Blank("area", level.transform);
            // The loop is inclusive, so n spots are named spot1 to spotn; n = 0 leaves the area
            // empty.
            for (int i = 1; i <= n; i++)
            {
                var spot = Host.Blank("spot" + i, area.transform, typeof(Image), typeof(Button), typeof(differentBut));
                Host.Blank("twin", spot.transform, typeof(Image), typeof(Button), typeof(differentBut));
            }
            config.Levels.Add(level);
        }
        return config;
    }
}

public static class Commands
{
    /// <summary>Runs one command line; returns what it prints (show), or null.</summary>
    public static string Run(string line)
    {
        // At most two parts are made, the command word and the rest of the line. The rest is
        // trimmed again below so that extra spaces after the word do not reach the argument.
        string[] parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        // A blank line gives null, which Console.Write prints as nothing.
        if (parts.Length == 0) return null;
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "tap":
                Host.Tap(arg);
                Host.Frame();
                return null;
            case "type":
                // The argument splits at its first space into path and text. For example, "type
                // a/b hello world" gives path "a/b" and text "hello world"; a missing text becomes
                // "". A frame runs even when no field was found.
                string[] pt = arg.Split(new[] { ' ' }, 2);
                if (!Host.Type(pt[0], pt.Length > 1 ? pt[1] : "")) Debug.Log("type: no input field " + pt[0]);
                Host.Frame();
                return null;
            case "wait":
                // The invariant culture makes "0.5" parse under any locale. A non-number throws
                // here and is not caught, which ends Main.
                Host.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
                return null;
            case "show":
                return Host.Show();
            case "pause":
                Host.Pause();
                Host.Frame();
                return null;
            case "resume":
                Host.Resume();
                Host.Frame();
                return null;
            default:
                // An unknown command runs no frame.
                Debug.Log("unknown command: " + line);
                return null;
        }
    }
}

public static class Program
{
    /// <summary>
    /// Scenes must be registered before scene 0 is loaded. One frame runs before the first command
    /// is read. The loop stops at end of input or at a line that trims to "quit", and each result
    /// is written without an added newline.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        Host.Frame();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            Console.Write(Commands.Run(line));
    }
}
