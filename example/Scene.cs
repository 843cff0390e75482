// The host's part of Unity: the scene Unity would load (built by Build) and the commands that stand in for the
// player's taps and for the calls of the missing rest of the game (Do / Run). Program and the tests use both.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using HW.UI;
using UnityEngine;
using UnityEngine.UI;
using static System.FormattableString;
using Object = UnityEngine.Object;

public static class Scene
{
    public const string Usage = "commands: click NAME | wait SECONDS | show NAME | back | focus off|on | quit | upgrade"
        + " | gameover KILL LEVEL TASK GOLD KILLER RANK [MODE]";

    // Inspector fields left unassigned: those no job uses, and the panels' own CanvasGroups (the root's).
    static readonly HashSet<string> unwired = new HashSet<string>
    {
        "BuyTokenUICtrl.AdImage", "BuyTokenUICtrl.CanvasGrp", "GameOverUIController.canvasGroup",
        "GameOverUIController.realPriceTxt", "GameOverUIController.gemIcon", "GameOverUIController.coinIcon",
        "GameOverUIController.firstIcon", "GameOverUIController.secondIcon", "GameOverUIController.midGameoverPanel",
        "GameOverUIController.tipTxt", "GameOverUIController.gemPartical", "GameOverUIController.getGemAni",
        "GameOverUIController.reviveTimeSprite", "GameOverUIController.doubleImage",
    };

    /// <summary>Builds the scene, starts it (one frame) and sends focus on, as Unity does after the start.</summary>
    public static void Start(string persistentDataPath)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Build(persistentDataPath);
        FrameDriver.Step(FrameDriver.frameTime);
        FrameDriver.Focus(true);
    }

    /// <summary>
    /// A fresh scene with its saves under persistentDataPath. Each root is built inactive with its components and
    /// wired inspector fields (as Unity deserialises them before Awake); then all are activated in order, GameCtrl first.
    /// </summary>
    public static List<GameObject> Build(string persistentDataPath)
    {
        FrameDriver.Reset();
        Application.persistentDataPath = persistentDataPath;
        Directory.CreateDirectory(persistentDataPath);
        var roots = new List<GameObject> { Root<GameCtrl>("GameCtrl"), Root<AndroidBack>("AndroidBack"),
            Root<MainMenuUICtrl>("MainMenu", true), Root<GameCanvasGroupCtrl>("GameCanvas", true), Root<TestCtrl>("TestCtrl") };
        roots.Add(Root<BuyTokenUICtrl>("Shop", true, c =>
        {
            // The buttons that open the shop are the main menu's: the panel starts hidden and takes no input.
            foreach (var b in new[] { c.OpenGemWindowBTN, c.OpenCoinWindowBTN, c.OpenShopUI })
                b.transform.SetParent(roots[2].transform);
            var gem = c.gemAni.transform;
            var effect = gem.childCount > 0 ? gem.GetChild(0).gameObject : Child(gem.gameObject, "effect");
            if (!effect.GetComponent<ParticleSystem>())
                effect.AddComponent<ParticleSystem>();
            foreach (var g in new[] { c.BuyGemGrp, c.BuyCoinGrp, c.BufferGrp })
                g.gameObject.AddComponent<Animation>();
        }));
        roots.Add(Root<GameOverUIController>("GameOver", true, c =>
        {
            c.canvasGroup = c.GetComponent<CanvasGroup>();
            foreach (var path in new[] { "revive/tip", "Mid/gameover/Text", "revive/deadShow/Image/Text" })
                Child(c.gameObject, path).AddComponent<Text>();
            Child(c.thirdTipText.gameObject, "Text").AddComponent<Text>();
            c.topRewardImg.gameObject.AddComponent<Button>();
            for (int i = 0; i < 3; i++)
                Child(c.goodBar.gameObject, "good" + i);
        }));
        foreach (var go in roots)
            go.SetActive(true);
        return roots;
    }

    static GameObject Root<T>(string name, bool canvasGroup = false, Action<T> more = null) where T : MonoBehaviour
    {
        var go = new GameObject(name);
        go.SetActive(false);
        if (canvasGroup)
            go.AddComponent<CanvasGroup>();
        var c = go.AddComponent<T>();
        Wire(c);
        more?.Invoke(c);
        return go;
    }

    // Each unassigned public or [SerializeField] field of a Unity-object type gets a child named after it holding
    // a component of that type (a Button also gets an Image and a Text child); a Sprite field gets a placeholder and
    // an array field none (Unity's empty array).
    static void Wire(Component c)
    {
        foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            var t = f.FieldType;
            if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || IsEngine(f.DeclaringType)
                || unwired.Contains(c.GetType().Name + "." + f.Name) || f.GetValue(c) != null)
                continue;
            if (t == typeof(Sprite))
                f.SetValue(c, Activator.CreateInstance(t, true));
            else if (t == typeof(GameObject))
                f.SetValue(c, Child(c.gameObject, f.Name));
            else if (typeof(Component).IsAssignableFrom(t))
                f.SetValue(c, Add(Child(c.gameObject, f.Name), t));
            else if (t.IsArray)
                f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
        }
    }

    static Component Add(GameObject go, Type t)
    {
        if (t.IsInstanceOfType(go.transform))
            return go.transform;
        var c = go.AddComponent(t);
        if (typeof(Selectable).IsAssignableFrom(t))
            go.AddComponent<Image>();
        if (t == typeof(Button))
            Child(go, "Text").AddComponent<Text>();
        if (!IsEngine(t))
            Wire(c);
        return c;
    }

    static bool IsEngine(Type t) => (t.Namespace ?? "").StartsWith("UnityEngine");

    // The object at a '/'-separated path under parent, made where missing.
    static GameObject Child(GameObject parent, string path)
    {
        var t = parent.transform;
        foreach (var name in path.Split('/'))
        {
            var next = t.Find(name);
            if (next == null)
            {
                next = new GameObject(name).transform;
                next.SetParent(t);
            }
            t = next;
        }
        return t.gameObject;
    }

    /// <summary>Runs commands, one a line, until quit or the end of input (which quits too).</summary>
    public static void Run(TextReader input, TextWriter output)
    {
        string line;
        while ((line = input.ReadLine()) != null)
            if (!Do(line, output))
                return;
        FrameDriver.Quit();
    }

    /// <summary>One command (see Usage); false after quit.</summary>
    public static bool Do(string line, TextWriter output)
    {
        var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds;
        Action gameOver;
        switch (a.Length == 0 ? "" : a[0] + " " + (a.Length - 1))
        {
            case "":
                break;
            case "click 1":
                Frame(() => Click(a[1], output));
                break;
            case "wait 1" when float.TryParse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds):
                FrameDriver.Run(seconds);
                break;
            case "show 1":
                output.WriteLine(Show(a[1]));
                break;
            case "back 0":
                FrameDriver.PressBack();
                Frame(null);
                break;
            case "focus 1" when a[1] == "on" || a[1] == "off":
                FrameDriver.Focus(a[1] == "on");
                break;
            case "quit 0":
                FrameDriver.Quit();
                return false;
            case "upgrade 0":
                Frame(() => TTUIPage.ShowPage<TankUpgradePage>());
                break;
            case "gameover 6":
            case "gameover 7":
                if ((gameOver = GameOver(a)) == null)
                    goto default;
                Frame(gameOver);
                break;
            default:
                output.WriteLine(Usage);
                break;
        }
        return true;
    }

    // As in Unity, an exception from the call is logged and the frame goes on.
    static void Frame(Action call)
    {
        try
        {
            call?.Invoke();
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
        }
        FrameDriver.Step(FrameDriver.frameTime);
    }

    static Action GameOver(string[] a)
    {
        var n = new int[7];
        var mode = GlobalPersistanceData.GameMode.Endless;
        if (!new[] { 1, 2, 3, 4, 6 }.All(i => int.TryParse(a[i], out n[i])) || (a.Length == 8 && !Enum.TryParse(a[7], out mode)))
            return null;
        return () =>
        {
            GlobalPersistanceData.CurrentGameMode = mode;
            // The battle records who destroyed the player's tank before the round ends.
            GameOverUIController.hurtMenName = a[5];
            GameOverUIController.ShowGameOverUI(n[1], n[2], n[3], n[4], a[5], n[6]);
        };
    }

    /// <summary>The scene's objects (page instances included) with that name, active ones first.</summary>
    public static IEnumerable<GameObject> Find(string name)
    {
        return Object.FindObjectsOfType<Transform>(true).Select(t => t.gameObject).Where(go => go.name == name)
            .OrderBy(go => !go.activeInHierarchy);
    }

    // A tap: the first active button or toggle of that name, if it and its CanvasGroups let it take input.
    static void Click(string name, TextWriter output)
    {
        var go = Find(name).FirstOrDefault(o => o.activeInHierarchy && o.GetComponent<Selectable>());
        if (go == null)
        {
            output.WriteLine("no active button or toggle " + name);
            return;
        }
        var s = go.GetComponent<Selectable>();
        var open = s.interactable;
        for (var t = go.transform; t != null; t = t.parent)
        {
            var g = t.GetComponent<CanvasGroup>();
            open &= g == null || (g.interactable && g.blocksRaycasts);
        }
        if (!open)
            output.WriteLine(name + " is not interactable");
        else if (s is Toggle toggle)
            toggle.isOn = !toggle.isOn;
        else
            ((Button)s).onClick.Invoke();
    }

    /// <summary>One line: what the object shows (active; alpha, interactable, fill, text where it has them).</summary>
    public static string Show(string name)
    {
        var go = Find(name).FirstOrDefault();
        if (go == null)
            return name + " not found";
        var line = name + " active=" + go.activeInHierarchy;
        var group = go.GetComponent<CanvasGroup>();
        var selectable = go.GetComponent<Selectable>();
        var image = go.GetComponent<Image>();
        var text = go.GetComponent<Text>();
        if (group != null)
            line += Invariant($" alpha={group.alpha} interactable={group.interactable}");
        if (selectable != null)
            line += " interactable=" + selectable.interactable;
        if (image != null)
            line += Invariant($" fill={image.fillAmount}");
        if (text != null)
            line += " text=" + (text.text ?? "").Replace("\n", "\\n");
        return line;
    }
}
