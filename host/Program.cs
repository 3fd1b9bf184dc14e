// The host: does the Unity engine's part for the game's scripts. It builds each scene by its build index
// (the objects, field values and button wiring that the scene and asset files would hold; art and sound are
// blank placeholders with a name), runs frames, and passes a player's commands from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Settles the first scene, then runs one command per input line until input ends or
    /// Application.quit is set; quit is checked before each read, so no line after a quitting
    /// command is taken.
    /// </summary>
    public static void Main()
    {
        Start();
        for (string line; !Application.quit && (line = Console.ReadLine()) != null;) Command(line);
    }

    /// <summary>
    /// Can be called again for a fresh game. LoadScene only records the index, so the first Frame
    /// builds scene 0, and the loop runs until a frame ends without a load, finishing chains such
    /// as scene 0 loading scene 4 at once.
    /// </summary>
    public static void Start()
    {
        Engine.Reset();
        Engine.buildScene = Build;
        SceneManager.LoadScene(0);
        while (Engine.Frame()) { }
    }

    /// <summary>
    /// Active objects in creation order; show's 1-based numbers and Find's come from this list, so
    /// a number may point elsewhere after objects appear or hide.
    /// </summary>
    public static List<GameObject> Shown() => Engine.objects.Where(g => g.activeInHierarchy).ToList();

    public static void Command(string line)
    {
        // At most three parts, so "type keyField a b" keeps "a b" as the text.
        var words = line.Split(' ', 3);
        switch (words[0])
        {
            case "show":
                var shown = Shown();
                for (int i = 0; i < shown.Count; i++) Console.WriteLine((i + 1) + " " + Describe(shown[i]));
                return;
            case "click":
                // An unknown target, a disabled button and a non-interactable one are all refused
                // with the same message.
                var button = Find(words[1])?.GetComponent<Button>();
                if (button is { enabled: true, interactable: true }) button.onClick.Invoke();
                else Console.WriteLine(words[1] + " can't be clicked");
                break;
            case "type":
                var field = Find(words[1]).GetComponent<TMP_InputField>();
                field.text = words.Length > 2 ? words[2] : "";
                // Setting text raises no event, so change listeners, such as scene 4's key check,
                // are called here.
                field.onValueChanged.Invoke(field.text);
                break;
            case "drag":
                // Press over the first object, move over the second, release: three frames, with
                // released true for exactly the last.
                Input.mousePosition = Find(words[1]).transform.position;
                Input.held = true;
                Engine.Frame();
                Input.mousePosition = Find(words[2]).transform.position;
                Engine.Frame();
                Input.held = false;
                Input.released = true;
                Engine.Frame();
                Input.released = false;
                break;
            case "wait":
                // Round(seconds × 64) frames in all: this loop runs one fewer and the loop at the
                // end adds at least one, e.g. wait 0.5 gives 32, 31 here. The invariant culture
                // makes the decimal point a dot on any locale.
                for (int i = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime); i > 1; i--) Engine.Frame();
                break;
            default:
                Console.WriteLine("commands: show, click X, type X TEXT, drag X Y, wait SECONDS (X: a name or a number from show)");
                return;
        }
        // At least one frame, then more while each ends in a load, so a scene-loading command
        // returns after the new scene has had Start and one Update.
        while (Engine.Frame()) { }
    }

    private static GameObject Find(string nameOrNumber)
    {
        var shown = Shown();
        // Digits always mean a position, and out of range gives null; a name picks the first shown
        // match, so clones such as card(Clone) are reached by number.
        return int.TryParse(nameOrNumber, out int n) ? shown.ElementAtOrDefault(n - 1) : shown.FirstOrDefault(g => g.name == nameOrNumber);
    }

    private static string Describe(GameObject g)
    {
        // Gives e.g. txtPuzzleMatch "Odkryto 0 z 12 par" or btnQuit [button]; a disabled text adds
        // nothing, leaving the bare name.
        var s = g.name;
        if (g.GetComponent<TextMeshProUGUI>() is { enabled: true } text) s += " \"" + text.text + "\"";
        if (g.GetComponent<TMP_InputField>() is { } field) s += " \"" + field.text + "\"";
        if (g.GetComponent<Image>()?.sprite is { } sprite) s += " <" + sprite.name + ">";
        if (g.GetComponent<Button>() is { } button) s += button.enabled && button.interactable ? " [button]" : " [button off]";
        return s;
    }

    private static void Build(int scene)
    {
        // Creation order fixes the numbers show prints, which the tests read. For scene objects
        // AddComponent has already sent Awake when Set runs, so scripts see these field values
        // from Start on.
        switch (scene)
        {
            case 0:
                // Made on every load of scene 0; it survives later loads only once marked
                // persistent by DontDestroyOnLoad.
                var keep = new GameObject("GameManager");
                keep.AddComponent<GameManager>().imgPlanszaTlo = Art("plansza_tlo");
                Set(keep.AddComponent<SoundManager>(), ("audioClips", new[] { Clip("click"), Clip("lost"), Clip("win"), Clip("good") }));
                keep.AddComponent<AudioSource>();
                keep.AddComponent<AESEncryption>();
                var start = Add<StartManager>("StartManager");
                var panel = new GameObject("panelDeactiveApp");
                // Under the hidden panel this button is inactive in the hierarchy, so show and
                // click reach it only while the panel is active.
                Btn("btnDeactiveConfirm", start.DeleteToFilePrefsGameData).transform.parent = panel.transform;
                panel.SetActive(false);
                Set(start, ("btnAppStart", Btn("btnAppStart", () => start.LoadSelectedScene(1))), ("panelDeactiveApp", panel));
                Btn("btnDeactive", start.BtnDeactiveClick);
                Quit();
                break;
            case 1:
                var menu = Add<MenuGloskiManager>("MenuManager");
                Btn("btnMemo", () => menu.LoadSelectedScene(2));
                Btn("btnZwroty", () => menu.LoadSelectedScene(3));
                Btn("btnBack", menu.gameObject.AddComponent<MainMenuManager>().LoadStartScene);
                Quit();
                break;
            case 2:
                var memo = new Memo();
                Set(memo, ("ikons", Enumerable.Range(1, 12).Select(i => Art("ikona" + i)).ToArray()));
                // Kept out of the scene, so it is never shown or run and gets no Awake;
                // Instantiate's copies enter the scene, and the BtnClick listener is retargeted to
                // each copy's script.
                var card = new GameObject("card", false);
                card.AddComponent<Image>();
                var cardScript = card.AddComponent<BtnMemoPrefab>();
                Set(cardScript, ("memo_kafelek", Art("kafelek")));
                card.AddComponent<Button>().onClick.AddListener(cardScript.BtnClick);
                var cards = new GameObject("panel");
                var memoManager = Add<MemoManager>("MemoManager");
                Set(memoManager, ("memo_0", memo), ("opis_zadania", Clip("opis_zadania")), ("memoClip", Clip("memo")), ("btnPrefab", card),
                    ("panel", cards), ("imgPlanszaNr", Add<Image>("imgPlanszaNr")), ("txtPlanszaNr", Text("txtPlanszaNr")),
                    ("txtPuzzleMatch", Text("txtPuzzleMatch")), ("txtTime", Text("txtTime")), ("txtPause", Text("txtPause", "Pauza")));
                Btn("btnTime", memoManager.TxtTimeOnOff);
                Btn("btnOpis", memoManager.PlayOpisZadania);
                Btn("btnNazwa", memoManager.PlayNazwa);
                Btn("btnRestart", memoManager.LostGame);
                // The host adds no listener here; the button does only what the BtnMainMenu script
                // beside it does.
                Btn("btnMainMenu", null).gameObject.AddComponent<BtnMainMenu>();
                Btn("btnStartMenu", null).gameObject.AddComponent<BtnStartMenu>();
                break;
            case 3:
                // Pictures at x 100 to 400, y 0, with the default radius 40; the spots sit 300
                // higher, so none overlaps a spot until dragged.
                var drags = Enumerable.Range(1, 4).Select(i => Place(new GameObject("drag" + i), 100 * i, 0)).ToArray();
                foreach (var drag in drags) drag.AddComponent<Draggable>();
                var zwroty = Add<ZwrotyManager>("ZwrotyManager");
                zwroty.zwroty_0 = new[] { Task(1, 4), Task(2, 3) };
                zwroty.spot1 = Place(new GameObject("spot1"), 150, 300);
                zwroty.spot2 = Place(new GameObject("spot2"), 350, 300);
                Set(zwroty.spot1.AddComponent<DraggableSpot>(), ("objName", "1"));
                Set(zwroty.spot2.AddComponent<DraggableSpot>(), ("objName", "2"));
                zwroty.imgKafelek = Art("kafelek");
                Set(zwroty, ("opis_zadania", Clip("opis_zadania")), ("zwrotyClip", Clip("zwroty")), ("imgPlanszaNr", Add<Image>("imgPlanszaNr")),
                    ("txtPlanszaNr", Text("txtPlanszaNr")), ("Drag", drags), ("panelDragDrop", new GameObject("panelDragDrop")),
                    ("imgTxt", Add<Image>("imgTxt")), ("btnLeft", Btn("btnLeft", zwroty.BtnLeftClick)), ("btnRight", Btn("btnRight", zwroty.BtnRightClick)));
                Btn("btnTxt", zwroty.PlayTxt);
                Btn("btnOpis", zwroty.PlayOpisZadania);
                Btn("btnNazwa", zwroty.PlayNazwa);
                Btn("btnMainMenu", null).gameObject.AddComponent<BtnMainMenu>();
                break;
            case 4:
                var registration = Add<RegistrationManager>("RegistrationManager");
                registration.gameObject.AddComponent<CheckKey>();
                registration.gameObject.AddComponent<SavePrefs>();
                registration.keyField = Add<TMP_InputField>("keyField");
                registration.keyField.onValueChanged.AddListener(_ => registration.VerifiRegInputs());
                Set(registration, ("btnRegistrationSubmit", Btn("btnRegistrationSubmit", registration.BtnSubmitOnClick)),
                    ("txtInvalidKey", Text("txtInvalidKey", "Nieprawidłowy klucz")));
                break;
        }
    }

    private static void Quit()
    {
        var button = Btn("btnQuit", null);
        // Bound to the BtnCloseApp created with it, so the click calls that component.
        button.onClick.AddListener(button.gameObject.AddComponent<BtnCloseApp>().CloseApp);
    }

    // A picture or spot of the Zwroty scene: an image with a circle collider at a place.
    private static GameObject Place(GameObject g, float x, float y)
    {
        g.transform.position = new Vector3(x, y, 0);
        g.AddComponent<Image>();
        g.AddComponent<CircleCollider2D>();
        return g;
    }

    /// <summary>
    /// Task(2, 3) gives sprites zwrot2_obraz1 to zwrot2_obraz3, their _szary versions and
    /// zwrot2_tekst, and the clip zwrot2.
    /// </summary>
    private static Zwroty Task(int n, int pictures)
    {
        var task = new Zwroty();
        Set(task, ("DragImage", Enumerable.Range(1, pictures).Select(i => Art($"zwrot{n}_obraz{i}")).ToArray()),
            ("DragImageGrey", Enumerable.Range(1, pictures).Select(i => Art($"zwrot{n}_obraz{i}_szary")).ToArray()),
            ("txtClip", Clip("zwrot" + n)), ("imageTxt", Art($"zwrot{n}_tekst")));
        return task;
    }

    private static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    private static Button Btn(string name, Action click)
    {
        var g = new GameObject(name);
        g.AddComponent<Image>();
        var button = g.AddComponent<Button>();
        if (click != null) button.onClick.AddListener(click);
        return button;
    }

    private static TextMeshProUGUI Text(string name, string text = "")
    {
        var t = Add<TextMeshProUGUI>(name);
        t.text = text;
        return t;
    }

    private static Sprite Art(string name) => new Sprite { name = name };

    private static AudioClip Clip(string name) => new AudioClip { name = name };

    // Sets the serialized fields that the scene or asset file would hold.
    private static void Set(object target, params (string field, object value)[] fields)
    {
        // Reaches private fields declared on the target's own type, not private ones of a base; an
        // unknown name makes GetField return null so SetValue throws, and a value of the wrong
        // type throws ArgumentException.
        foreach (var (field, value) in fields)
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
