// Plays the engine's part: lays out the game's scenes, plays frames and takes the player's input as typed lines.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Runs the first frame, then plays typed lines until input ends or a script quits the game,
    /// printing the state after each line.
    /// </summary>
    public static void Main()
    {
        Start();
        // Engine.quit is checked before the next read, so after the Exit button the loop ends
        // without waiting for another line.
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
        {
            Play(line);
            Console.WriteLine(State());
        }
    }

    /// <summary>
    /// Lay must be installed before the frame, because Engine.Frame clears the objects and calls
    /// the loader for the queued scene. Each call therefore starts over from a fresh main menu.
    /// </summary>
    public static void Start()
    {
        Engine.loader = Lay;
        // The mouse starts at the centre of the 800 by 600 screen.
        Input.mousePosition = new Vector3(400, 300, 0);
        SceneManager.LoadScene("Main_Menu");
        Engine.Frame();
    }

    public static void Play(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Each word as a count (-1 if it is none), then 1 for a count left out.
        int[] n = words.Select(w => int.TryParse(w, out int v) && v >= 0 ? v : -1).Append(1).ToArray();
        switch ((words.FirstOrDefault(), words.Length))
        {
            // The name check turns away a number that Enum.TryParse would read as a defined key,
            // such as "3", whose key name is not "3".
            case ("key", 2 or 3) when Enum.TryParse(words[1], out KeyCode key) && key.ToString() == words[1] && n[2] >= 0:
                Frames(n[2], key);
                break;
            // n[1..4] covers X, Y and the frame count, or the trailing 1 when the count is left
            // out. So "click 10 20" holds Mouse0 for exactly one frame.
            case ("mouse", 3 or 4) or ("click", 3) when n[1..4].Min() >= 0:
                Input.mousePosition = new Vector3(n[1], n[2], 0);
                Frames(n[3], words[0] == "click" ? KeyCode.Mouse0 : null);
                break;
            // Find also sees hidden objects. Click does nothing on a button that is not
            // interactable, and the frame that follows lets a queued scene load happen.
            case ("button", 2) when Find(words[1])?.GetComponent<Button>() is Button button:
                button.Click();
                Frames(1);
                break;
            case ("wait", 2) when n[1] >= 0:
                Frames(n[1]);
                break;
            default:
                Console.WriteLine("key NAME [FRAMES] | mouse X Y [FRAMES] | click X Y | button NAME | wait FRAMES");
                break;
        }
    }

    // An object of the loaded scene, shown or hidden.
    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

    /// <summary>
    /// A key goes into down only on the first frame, when it newly enters held. So GetKeyDown is
    /// true once and GetKey on every frame. held is cleared at the end, releasing the key; a count
    /// of 0 plays nothing.
    /// </summary>
    static void Frames(int count, KeyCode? key = null)
    {
        for (int frame = 0; frame < count; frame++)
        {
            if (key is KeyCode k && Input.held.Add(k))
                Input.down.Add(k);
            Engine.Frame();
            Input.down.Clear();
        }
        Input.held.Clear();
    }

    /// <summary>
    /// Element lines appear only in Level_1, and the echo line only where an object named Echo
    /// exists.
    /// </summary>
    static string State()
    {
        string text = "scene " + Engine.scene;
        for (int i = 0; Engine.scene == "Level_1" && i < 3; i++)
        {
            Transform e = Find("Elements").transform.GetChild(i);
            text += $"\n{e.name} at {e.position}, up {e.up}, selected {e.GetComponent<ElementInput>().texActive.activeSelf}";
        }
        return Find("Echo") is GameObject echo ? text + $"\necho at {echo.transform.position}, camera at {Camera.main.transform.position}, "
            + $"Start interactable {Find("Start").GetComponent<Button>().interactable}, sound {echo.GetComponent<AudioSource>().isPlaying}, win popup {Find("Win Popup").activeSelf}" : text;
    }

    /// <summary>
    /// Any scene name other than Main_Menu gets the level layout.
    /// </summary>
    static void Lay(string scene)
    {
        if (scene == "Main_Menu")
        {
            MainMenuManager mainMenu = New("Main Menu Manager").AddComponent<MainMenuManager>();
            AddButton("Play", () => mainMenu.SceneLoad("Level_1"));
            AddButton("Exit", mainMenu.ExitGame);
            return;
        }
        GameObject cam = New("Main Camera", new Vector3(0, 0, -15), "MainCamera");
        cam.AddComponent<Camera>();
        CameraMovement movement = cam.AddComponent<CameraMovement>();
        (movement.cameraDummy, movement.cameraYMinMax, movement.camSpeed) = (New("Camera Dummy", cam.transform.position), new Vector2(0, 6), 60);
        cam.AddComponent<MouseInput>();
        MenuManager menu = New("Menu Manager").AddComponent<MenuManager>();
        AddButton("Menu", () => menu.SceneLoad("Main_Menu"));

        Transform elements = New("Elements").AddComponent<ActiveObjectManager>().transform;
        AddElement(elements, "V-Mover", 0, new Vector3(2, 0.5f, 0), new Vector2(0, 4));
        AddElement(elements, "H-Mover", 1, new Vector3(0.5f, 6.2f, 0), new Vector2(-4, 4));
        // The turn comes after the children are made, so the handle and textures turn with the
        // Rotator about its origin.
        AddElement(elements, "Rotator", 2, default, default).Rotate(0, 0, -30);
        New("Treasure", new Vector3(-1, 8.66f, 0), "Treasure").AddComponent<BoxCollider>();

        RaycastReflection source = New("Source", new Vector3(-6, 0, 0)).AddComponent<RaycastReflection>();
        // From (-6, 0, 0) this gives forward (1, 0, 0), right (0, 0, -1) and up (0, 1, 0), aiming
        // at the Rotator.
        source.transform.LookAt(default);
        source.echo = New("Echo", source.transform.position);
        source.echo.AddComponent<AudioSource>();
        source.winPopup = New("Win Popup");
        source.winPopup.SetActive(false);
        source.startButton = AddButton("Start", source.CheckWin);
    }

    static GameObject New(string name, Vector3 position = default, string tag = "Untagged", Transform parent = null)
    {
        GameObject obj = new GameObject(name) { tag = tag };
        obj.transform.position = position;
        // The parent is set after the position, and the parent setter only updates child lists, so
        // the position stays in world space.
        obj.transform.parent = parent;
        return obj;
    }

    static Button AddButton(string name, Action onClick)
    {
        Button button = New(name).AddComponent<Button>();
        button.onClick = onClick;
        return button;
    }

    // A reflector with its textures and, in front, the handle to click.
    static Transform AddElement(Transform elements, string name, int moveMode, Vector3 position, Vector2 movementMinMax)
    {
        GameObject element = New(name, position, "Reflector", elements);
        // Move mode 1 gets a box 2 wide and 0.2 tall; the other modes get one 0.2 wide and 2 tall.
        element.AddComponent<BoxCollider>().size = moveMode == 1 ? new Vector3(2, 0.2f, 1) : new Vector3(0.2f, 2, 1);
        ElementInput input = element.AddComponent<ElementInput>();
        (input.moveMode, input.speed, input.movementMinMax) = (moveMode, 3, movementMinMax);
        input.texActive = New(name + " Active", parent: element.transform);
        input.texActive.SetActive(false);
        input.texDeactive = New(name + " Inactive", parent: element.transform);
        // One unit toward the camera at z -15, so a ray from the camera reaches the handle before
        // the reflector's own box.
        GameObject handle = New(name + " Handle", position + new Vector3(0, 0, -1), "UsableObject", element.transform);
        handle.layer = 8;
        handle.AddComponent<BoxCollider>();
        handle.AddComponent<ClickHandler>();
        return element.transform;
    }
}
