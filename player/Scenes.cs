/*
 * Builds both scenes in code, object by object. Register maps the scene names "splash" and "scene"
 * to the builder methods and names the mouse, space and number buttons for Input. Each object
 * comes from Make, which always adds a RectTransform and, when a parent is given, places the
 * object at that parent's origin. The builders then wire component fields and listeners by hand,
 * in place of saved scene data. Two loops read Refs by reflection and make one object per
 * ControlIndicator field and per VirtualButton field, naming each after its field and storing it
 * back there.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's two scenes, "splash" and "scene", built in code with blank placeholder art, and the
/// game's input settings.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Assigning into the dictionaries overwrites old entries, so calling this again, as each new
    /// Player does, is harmless.
    /// </summary>
    public static void Register()
    {
        Engine.builders["splash"] = Splash;
        Engine.builders["scene"] = Game;
        Input.buttons["LMB"] = KeyCode.Mouse0;
        Input.buttons["RMB"] = KeyCode.Mouse1;
        Input.buttons["MMB"] = KeyCode.Mouse2;
        Input.buttons["SpaceButton"] = KeyCode.Space;
        // Keys count up from Alpha0, so i of 1 gives Alpha1 and "Number4" gives Alpha4.
        for (int i = 1; i <= 4; i++) Input.buttons["Number" + i] = KeyCode.Alpha0 + i;
    }

    /// <summary>
    /// A blank 256 by 128 texture, used whole, with the pivot at its bottom-left corner.
    /// </summary>
    static Sprite PlaceholderSprite() { return Sprite.Create(new Texture2D(256, 128), new Rect(0, 0, 256, 128), Vector2.zero); }

    /// <summary>One second of silence.</summary>
    static AudioClip PlaceholderClip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }

    /// <summary>
    /// Every object gets a RectTransform, even world objects such as the camera and spawners,
    /// because the GameObject constructor takes its transform type from this list.
    /// </summary>
    static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        var types = new List<Type> { typeof(RectTransform) };
        types.AddRange(components);
        var go = new GameObject(name, types.ToArray());
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
            // SetParent keeps the world position, so without this reset a child would sit at its
            // old world spot instead of its parent's origin.
            go.transform.localPosition = new Vector3();
        }
        return go;
    }

    /// <summary>
    /// T comes first after the transform, so GetComponent&lt;T&gt; returns the component made here.
    /// If a type in more also derives from T, it comes later and does not change the result.
    /// </summary>
    static T Make<T>(string name, GameObject parent, params Type[] more) where T : Component
    {
        var types = new List<Type> { typeof(T) };
        types.AddRange(more);
        return Make(name, parent, types.ToArray()).GetComponent<T>();
    }

    /// <summary>
    /// A text whose colour a UIColorer of the given category looks after.
    /// </summary>
    static TextMeshProUGUI Text(string name, GameObject parent, ColorCategory category)
    {
        TextMeshProUGUI text = Make<TextMeshProUGUI>(name, parent);
        Colour(text, category);
        return text;
    }

    /// <summary>
    /// The Image gives the button its graphic; the listener is added to onClick.
    /// </summary>
    static Button Button(string name, GameObject parent, UnityAction onClick)
    {
        Button button = Make<Button>(name, parent, typeof(Image));
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Each call adds another UIColorer, so colouring the same object twice leaves two.
    /// </summary>
    static void Colour(Component c, ColorCategory category) { c.gameObject.AddComponent<UIColorer>().Category = category; }

    static GameObject Panel(string name, GameObject parent)
    {
        // The panel is white at 0.9 alpha before its UIColorer applies the PANEL category.
        GameObject panel = Make(name, parent, typeof(Image));
        panel.GetComponent<Image>().color = new Color(1, 1, 1, 0.9f);
        Colour(panel.transform, ColorCategory.PANEL);
        return panel;
    }

    /// <summary>
    /// The SplashController is a root object, not under the canvas. The Skip button jumps straight
    /// to the play scene through it.
    /// </summary>
    static void Splash()
    {
        GameObject canvas = Make("Canvas", null, typeof(Canvas));
        SplashController splash = Make<SplashController>("SplashController", null);
        splash.Logo1 = Logo("Logo1", canvas, "onehourgamejam.com");
        splash.Logo2 = Logo("Logo2", canvas, "jordanvale.example");
        Button("Skip", canvas, splash.INPUT_OpenPlayScene);
    }

    static Logo Logo(string name, GameObject canvas, string text)
    {
        // The logo's fields are pointed at components on its own object, with a "Text" child. The
        // sprite and a silent clip named after the logo stand in for art and sound.
        Logo logo = Make<Logo>(name, canvas, typeof(CanvasGroup), typeof(Image), typeof(AudioSource));
        logo.img = logo.GetComponent<CanvasGroup>();
        logo.image = logo.GetComponent<Image>();
        logo.audioSource = logo.GetComponent<AudioSource>();
        logo.text = Make<TextMeshProUGUI>("Text", logo.gameObject);
        logo.LogoSprite = PlaceholderSprite();
        logo.Audio = PlaceholderClip(name);
        logo.Text = text;
        return logo;
    }

    static void Game()
    {
        // The camera sits at z -10, in front of the z 0 plane, and its target starts 200 units up.
        CameraMove camera = Make<CameraMove>("MainCamera", null, typeof(Camera));
        camera.transform.position = new Vector3(0, 0, -10);
        camera.CameraTarget = Make("CameraTarget", null).transform;
        camera.CameraTarget.position = new Vector3(0, 200, 0);

        // The audio pool is made before GameController.Start gives every source the saved volume
        GameObject controller = Make("GameController", null, typeof(AudioController), typeof(GameController), typeof(Refs), typeof(InputController));
        GameController gc = controller.GetComponent<GameController>();
        Refs refs = controller.GetComponent<Refs>();
        AudioController audio = controller.GetComponent<AudioController>();
        audio.AudioSourceContainer = Make("AudioSources", controller).transform;
        audio.AvailableSounds = new[]
        {
            new AudioController.Sound { Category = SoundCategory.BEEP, Clip = PlaceholderClip("Beep") },
            new AudioController.Sound { Category = SoundCategory.BOOP, Clip = PlaceholderClip("Boop") }
        };
        refs.MusicAudio = Make<AudioSource>("Music", controller);
        refs.MusicAudio.clip = PlaceholderClip("Music");

        // The customers walk down from the spawners to the counter
        gc.UsesScore = true;
        gc.Counter = Make("Counter", null);
        // The third spawner stands higher, at y 500, and has a MinScore of 10, where the other two
        // have 0.
        Spawner("Spawner1", -150, 400, 0);
        Spawner("Spawner2", 150, 400, 0);
        Spawner("Spawner3", 0, 500, 10);
        // The customer template gets an Image and a Button whose click calls its INPUT_OnClick. It
        // is stored as PF_Customer and then passed to Engine.KeepOutOfScene.
        Customer customer = Make<Customer>("Customer", null, typeof(Image), typeof(Button));
        customer.Img = customer.GetComponent<Image>();
        customer.GetComponent<Button>().onClick.AddListener(customer.INPUT_OnClick);
        gc.PF_Customer = customer.gameObject;
        Engine.KeepOutOfScene(gc.PF_Customer);

        GameObject canvas = Make("Canvas", null, typeof(Canvas));
        refs.Canvas = canvas.GetComponent<Canvas>();

        // Chained assignment: the panel is stored in Refs and also kept as a local for the
        // children below.
        GameObject screen = refs.InstructionsScreen = Panel("InstructionsScreen", canvas);
        refs.TitleText = Text("Title", screen, ColorCategory.TEXT_HIGHLIGHT);
        // Each tab passes the name of its panel, in capitals, to the same method.
        refs.HelpInstructionsButton = Button("InstructionsTab", screen, () => gc.INPUT_OpenHelpPanel("INSTRUCTIONS"));
        refs.HelpCreditsButton = Button("CreditsTab", screen, () => gc.INPUT_OpenHelpPanel("CREDITS"));
        refs.HelpSettingsButton = Button("SettingsTab", screen, () => gc.INPUT_OpenHelpPanel("SETTINGS"));
        refs.HelpControlsButton = Button("ControlsTab", screen, () => gc.INPUT_OpenHelpPanel("CONTROLS"));

        refs.HelpInstructionsPanel = Make("InstructionsPanel", screen);
        refs.InstructionsText = Text("Instructions", refs.HelpInstructionsPanel, ColorCategory.TEXT);
        refs.CreditsText = Text("Credits", refs.HelpInstructionsPanel, ColorCategory.TEXT);

        refs.HelpCreditsPanel = Make("CreditsPanel", screen);
        refs.FullCreditsText = Text("FullCredits", refs.HelpCreditsPanel, ColorCategory.TEXT);
        // The cast holds because Make gave this object a RectTransform.
        refs.FullCreditsRT = (RectTransform)refs.FullCreditsText.transform;
        refs.FullCreditsRT.sizeDelta = new Vector2(400, 100);
        Button("Twitter", refs.HelpCreditsPanel, gc.INPUT_OpenTwitter);
        Button("Website", refs.HelpCreditsPanel, gc.INPUT_OpenRenvaVel);
        Button("Jam", refs.HelpCreditsPanel, gc.INPUT_OpenJam);

        refs.HelpSettingsPanel = Make("SettingsPanel", screen);
        refs.VolumeSlider = Make<Slider>("VolumeSlider", refs.HelpSettingsPanel);
        // The slider's value is dropped; INPUT_SetVolume is called with no argument. The toggle
        // listener below drops isOn the same way.
        refs.VolumeSlider.onValueChanged.AddListener(value => gc.INPUT_SetVolume());
        refs.TouchInputToggle = Make<Toggle>("TouchInputToggle", refs.HelpSettingsPanel);
        refs.TouchInputToggle.onValueChanged.AddListener(isOn => gc.INPUT_ToggleTouchInput());

        refs.HelpControlsPanel = Make("ControlsPanel", screen);
        // Adding a public ControlIndicator field to Refs adds an indicator here with no other
        // change. GetFields does not promise declaration order, so the creation order may vary.
        foreach (FieldInfo field in typeof(Refs).GetFields())
        {
            if (field.FieldType == typeof(ControlIndicator))
            {
                ControlIndicator indicator = Make<ControlIndicator>(field.Name, refs.HelpControlsPanel);
                indicator.GO = indicator.gameObject;
                indicator.Text = Text("Text", indicator.gameObject, ColorCategory.TEXT);
                field.SetValue(refs, indicator);
            }
        }
        UILineRenderer line = Make<UILineRenderer>("Line", refs.HelpControlsPanel, typeof(Image));
        // RT and img both point at the line's own RectTransform.
        line.RT = line.img = (RectTransform)line.transform;
        line.start = (RectTransform)Make("LineStart", refs.HelpControlsPanel).transform;
        line.end = (RectTransform)Make("LineEnd", refs.HelpControlsPanel).transform;
        // These are world positions; the position setter turns them into offsets from the parent.
        line.start.position = new Vector3(100, 300, 0);
        line.end.position = new Vector3(300, 500, 0);

        Button("Play", screen, gc.INPUT_CloseInstructions);
        Button("Quit", screen, gc.INPUT_QuitGame);

        refs.GameButtons = Make("GameButtons", canvas);
        gc.Buttons = new List<Image>();
        // One ProductButton per Product value, in enum order. Keycode is the 1-based place as
        // text, so the first button gets "1". Its "Product" child is coloured from ProductColors.
        foreach (GameController.Product product in Enum.GetValues(typeof(GameController.Product)))
        {
            ProductButton productButton = Make<ProductButton>(product.ToString(), refs.GameButtons, typeof(Image), typeof(Button));
            productButton.Product = product;
            productButton.Keycode = (gc.Buttons.Count + 1).ToString();
            productButton.Img = productButton.GetComponent<Image>();
            Make("Product", productButton.gameObject, typeof(Image)).GetComponent<Image>().color = gc.ProductColors[product];
            gc.Buttons.Add(productButton.Img);
            // UnityEvent calls listeners in the order they were added, so the controller's handler
            // runs before the button's own.
            productButton.GetComponent<Button>().onClick.AddListener(gc.INPUT_SelectImage);
            productButton.GetComponent<Button>().onClick.AddListener(productButton.INPUT_SelectImage);
        }
        Button("Pause", refs.GameButtons, gc.INPUT_PauseGame);
        Button("Help", refs.GameButtons, gc.INPUT_OpenInstructions);

        refs.ScoreDisplay = Make("ScoreDisplay", canvas);
        // The score text object is a child of ScoreDisplay and carries both ScoreDisplay and its
        // TextMeshProUGUI, with the prefix "Score: ".
        Make<ScoreDisplay>("Score", refs.ScoreDisplay, typeof(TextMeshProUGUI)).TextBecoreScore = "Score: ";

        refs.PauseScreen = Panel("PauseScreen", canvas);
        Button("Resume", refs.PauseScreen, gc.INPUT_UnpauseGame);
        Button("Restart", refs.PauseScreen, gc.INPUT_Restart);

        refs.GameOverScreen = Panel("GameOverScreen", canvas);
        refs.GameOverHeader = Text("GameOverHeader", refs.GameOverScreen, ColorCategory.DANGER);
        Button("Restart", refs.GameOverScreen, gc.INPUT_Restart);

        // On the 800-wide screen set by Player, x of 150 and 650 puts one joystick near each side.
        refs.VirtualJoystickLeft = Joystick("VirtualJoystickLeft", canvas, 150);
        refs.VirtualJoystickRight = Joystick("VirtualJoystickRight", canvas, 650);
        // One VirtualButton per VirtualButton field of Refs, each with an Image, a Button whose
        // click calls INPUT_OnPress, and a "Label" text child.
        foreach (FieldInfo field in typeof(Refs).GetFields())
        {
            if (field.FieldType == typeof(VirtualButton))
            {
                VirtualButton virtualButton = Make<VirtualButton>(field.Name, canvas, typeof(Image), typeof(Button));
                virtualButton.T = Make<TextMeshProUGUI>("Label", virtualButton.gameObject);
                virtualButton.GetComponent<Button>().onClick.AddListener(virtualButton.INPUT_OnPress);
                field.SetValue(refs, virtualButton);
            }
        }

        // Only the first debug text carries a DebugText component.
        refs.DebugText1 = Make<TextMeshProUGUI>("DebugText", canvas, typeof(DebugText));
        refs.DebugText2 = Make<TextMeshProUGUI>("DebugText2", canvas);
        refs.GameStartFader = Make<GameStartFadeOut>("StartFader", canvas, typeof(Image), typeof(CanvasGroup));
        // The fader starts as a solid black image.
        refs.GameStartFader.GetComponent<Image>().color = Color.black;
    }

    static void Spawner(string name, float x, float y, int minScore)
    {
        // A root object at the given world position. Customers come from it only once MinScore is
        // met, as its name says.
        CustomerSpawner spawner = Make<CustomerSpawner>(name, null);
        spawner.transform.position = new Vector3(x, y, 0);
        spawner.MinScore = minScore;
    }

    /// <summary>200 by 200, its NonDrawableGraphic the touch area, at the bottom of the screen.</summary>
    static VirtualJoystick Joystick(string name, GameObject canvas, float x)
    {
        // The joystick carries its event trigger and a NonDrawableGraphic, which serves as its
        // touch area.
        VirtualJoystick joystick = Make<VirtualJoystick>(name, canvas, typeof(VirtualJoystickEventTrigger), typeof(NonDrawableGraphic));
        joystick.RT = (RectTransform)joystick.transform;
        joystick.RT.sizeDelta = new Vector2(200, 200);
        // Setting position rather than localPosition places the joystick in world space, 150 up,
        // whatever the canvas position.
        joystick.RT.position = new Vector3(x, 150, 0);
        // An 80 by 80 handle, a child placed by Make at the joystick's centre.
        joystick.HandleRT = (RectTransform)Make("Handle", joystick.gameObject, typeof(Image)).transform;
        joystick.HandleRT.sizeDelta = new Vector2(80, 80);
        return joystick;
    }
}
