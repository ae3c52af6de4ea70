/*
 * Drives the game from standard input: Main opens the scene named by the first argument, or 0 if
 * none, and prints a status line, then answers each input line with Run. Run turns a command into
 * input, an axis, a click or a reflected method call, steps frames through Engine.Step and returns
 * Status.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

// Runs the game as the engine would: opens a scene, then takes one command a line and prints a status line.
public static class Game
{
    /// <summary>
    /// One frame is 1/60 s, so wait 0.5 gives Math.Round(0.5 / Frame) = 30 frames, and wait 0 gives
    /// none.
    /// </summary>
    const float Frame = 1 / 60f;

    public static void Main(string[] args)
    {
        // Status prints floats and vectors with a dot as the decimal separator, whatever the
        // machine's culture.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Open(args.Length > 0 ? int.Parse(args[0]) : 0);
        Console.WriteLine(Status());
        for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(Run(line));
    }

    // Loads the scene and runs its first frame, before any command.
    public static void Open(int scene)
    {
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        Engine.Step(Frame);
    }

    public static string Run(string command)
    {
        // A blank line gives an empty array, so FirstOrDefault is null and the command falls to
        // unknown command.
        string[] w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Every other command steps one frame, and the queued key or click first takes effect in
        // that frame.
        int frames = 1;
        switch (w.FirstOrDefault())
        {
            case "wait": frames = (int)Math.Round(Number(w[1]) / Frame); break;
            case "press": Input.Press(Enum.Parse<KeyCode>(w[1], true)); break;
            case "release": Input.Release(Enum.Parse<KeyCode>(w[1], true)); break;
            case "axis": CrossPlatformInputManager.SetAxis(w[1], Number(w[2])); break;
            case "click": Engine.Click(Number(w[1]), Number(w[2])); break;
            case "button":
                string error = Button(w[1], w[2], w.ElementAtOrDefault(3));
                // A failed lookup answers without stepping a frame.
                if (error != null) return error;
                break;
            default: return "unknown command: " + command;
        }
        for (int i = 0; i < frames; i++) Engine.Step(Frame);
        return Status();
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    // A UI button: the public method of a component of the active object with that name.
    static string Button(string objectName, string method, string argument)
    {
        GameObject go = GameObject.Find(objectName);
        if (go == null) return "no active object " + objectName;
        foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
        {
            // Only the first component that has a public instance method of that name runs, and a
            // fourth word is converted to that method's first parameter type.
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
            if (m == null) continue;
            ParameterInfo[] p = m.GetParameters();
            m.Invoke(b, p.Length == 0 ? null : new[] { Convert.ChangeType(argument, p[0].ParameterType, CultureInfo.InvariantCulture) });
            return null;
        }
        return "no method " + method + " on " + objectName;
    }

    public static string Status()
    {
        string status = $"scene={Engine.scene} t={Time.time:0.00}";
        if (Engine.scene == 2)
        {
            var effects = UnityEngine.Object.FindObjectsOfType<ParticleSystem>();
            return status + $" effects={effects.Length} last={effects.LastOrDefault()?.transform.position}";
        }
        if (Engine.scene != 1) return status;
        Control c = Control.Instance;
        ZoneMeneger zones = UnityEngine.Object.FindObjectsOfType<ZoneMeneger>()[0];
        EnemyRespawn r = UnityEngine.Object.FindObjectsOfType<EnemyRespawn>()[0];
        // Names of those of the four panels that are themselves active.
        string panels = string.Join(",", new[] { c.GUI, c.DeadGUI, c.NextGUI, StartMenu.Instance.gameObject }.Where(p => p.activeSelf).Select(p => p.name));
        // The player's melee box Fite also has a Fire component, so it is not counted as a shot.
        int shots = UnityEngine.Object.FindObjectsOfType<Fire>().Count(f => f.gameObject.name != "Fite");
        // Banner newlines are escaped to keep the status on one line; zonesOpen counts inactive
        // zones, and bars counts the rectangles drawn in the last frame.
        return status + $" hp={c.HPSlider.value:0.##} money={MoneyPanel.Instance.MoneyText.text} score={OchivPanel.Instance.OchivText.text}"
            + $" banner=\"{zones.NewzonTextG.text.Replace("\n", "\\n")}\" zonesOpen={zones.Zone.Count(z => !z.activeSelf)}"
            + $" mode={(c.RobotB ? "robot" : "car")} pos={c.transform.position} weapon={c.Weapon} panels={panels}"
            + $" enemies={r.Enemies.Count} cars={r.Cars.Count} medics={r.medicL.Count} turrets={UnityEngine.Object.FindObjectsOfType<Turel>().Length}"
            + $" shots={shots} bars={GUI.drawn.Count} timeScale={Time.timeScale}";
    }
}
