using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The main game controller controls the UI elements and main
/// game loop for the game.
/// </summary>
public class GameController : MonoBehaviour
{
    /// <summary>
    /// A reference to this game controller
    /// </summary>
    public static GameController obj;

    // Useful game constants (also used in the UI)
    public const string TITLE = "Sales Professional";
    /// <summary>
    /// Instructions like "How to play" go here
    /// </summary>
    public const string INSTRUCTIONS =
        "Serve customers before they reach the counter. " +
        "Click the button and then click the customer with the same color. " +
        "The more customers you serve, the more customers you will have! " +
        "You can also use the 1/2/3/4/5 keyboard keys to select the buttons.";
    public const string AUTHOR = "Jordan Vale";
    public const string DATE = "06 May 2017";
    public const string JAM = "1 hour game jam 106";
    public const string THEME = "Shop";
    /// <summary>
    /// A string showing the list of people that contributed to this project with credit
    /// Can use Rich Text markup.
    /// </summary>
    public const string CREDITS =
        "<b>Game Developer</b>\nJordan Vale\n\n" +
        "<b>One Hour Game Jam Theme Song</b>\nSam Rowe, Kit Marsh\n\n" +
        "<b>One Hour Game Jam Logo</b>\nSam Rowe\n\n";

    public GameObject PF_Customer;

    /// <summary>
    /// Colors that the products that we are selling appear on.
    /// Fo these colors to work, the Customer prefab must have a Color map
    /// </summary>
    public Dictionary<Product, Color> ProductColors = new Dictionary<Product, Color>
    {
        { Product.RED, new Color(244f / 255f, 167f / 255f, 167f / 255f) },
        { Product.PINK, new Color(243f / 255f, 166f / 255f, 238f / 255f) },
        { Product.BLUE, new Color(172f / 255f, 166f / 255f, 243f / 255f) },
        { Product.GREEN, new Color(194f / 255f, 243f / 255f, 166f / 255f) },
        { Product.YELLOW, new Color(243f / 255f, 219f / 255f, 166f / 255f) }
    };

    public enum Product { RED, PINK, BLUE, GREEN, YELLOW };

    /// <summary>
    /// Color that the player's products are coloured in
    /// </summary>
    public Product SelectedProduct;

    /// <summary>
    /// Buttons that at one point contained a product
    /// </summary>
    public List<Image> Buttons;

    /// <summary>
    /// This list contains all colours
    /// that should be applied to certain Image / Text elements defined
    /// by their category.
    /// </summary>
    public List<UIColor> UIColors = new List<UIColor>()
    {
        new UIColor(ColorCategory.BACKGROUND, Color.blue),
        new UIColor(ColorCategory.BUTTON, Color.blue),
        new UIColor(ColorCategory.PANEL, Color.black),
        new UIColor(ColorCategory.TEXT, Color.white),
        new UIColor(ColorCategory.TEXT_HIGHLIGHT, Color.yellow),
        new UIColor(ColorCategory.DANGER, Color.red),
        new UIColor(ColorCategory.WARNING, Color.yellow),
        new UIColor(ColorCategory.INFO, Color.cyan),
        new UIColor(ColorCategory.SUCCESS, Color.green),
    };

    /// <summary>
    /// These game resolutions will be captured as images when the game starts
    /// so all of them must be compatible with the target platform where the game
    /// will be deployed
    /// </summary>
    public List<Vector2> ScreenshotResolutions = new List<Vector2>();
    public int LastScreenshotCapturedIndex = 0; // Helping variable when capturing screenshots
    public int LastScreenResizeIndex = 0; // Helping variable when resizing windows

    /// <summary>
    /// Forces instructions to always be displayed when in editor to allow for check
    /// </summary>
    public bool SkipInstructionsInEditor = true;

    /// <summary>
    /// IMPORTANT: To have these numbers available one must reference the "TextMeshPro/Resources/TMP_Settings" settings
    /// and change the supported number prefixes
    /// </summary>
    public string ScoreFormat = "0";

    /// <summary>
    /// If the game uses scores, the score mechanism will be displayed (under the ScoreDisplay element).
    /// Be sure to set the coordinates correclty in ScoreDisplay, otherwise it will switch places with the help button.
    /// </summary>
    public bool UsesScore = false;
    /// <summary>
    /// The current game state
    /// </summary>
    [Header("Variables")]
    public GameStates GameState;
    /// <summary>
    /// Player score
    /// </summary>
    public float Score = 0;

    public GameObject Counter;

    /// <summary>
    /// The game's volume set in settings
    /// </summary>
    public float Volume
    {
        // Reading never touches audio sources; only assignment does.
        get { return _volume; }
        set
        {
            _volume = value;

            // Adjust volume in all audio sources
            AudioSource[] sources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
            foreach (AudioSource source in sources)
            {
                source.volume = _volume;
            }
        }
    }
    /// <summary>
    /// The game's volume set by the user.
    /// DO NOT UPDATE THIS VARIABLE DIRECTLY, USE "Volume" INSTEAD TO UPDATE THE VALUE SO
    /// CHANGES TAKE IMMEDIATE EFFECT
    /// </summary>
    float _volume = 1f;

    /// <summary>
    /// Called by Unity when the game starts
    /// </summary>
    private void Awake()
    {
        // Reset here because a scene reload after pausing would otherwise keep time frozen at
        // zero.
        Time.timeScale = 1.0f;
        GameState = GameStates.INSTRUCTIONS;

        // Other scripts reach this through obj, so it must be set before their Start runs.
        obj = this;
    }

    /// <summary>
    /// Called by Unity after awake and after all items intialized.
    /// </summary>
    void Start()
    {
        Refs.obj.GameStartFader.gameObject.SetActive(true);

        // Set up
        Refs.obj.CreditsText.text = "This game was made by " + AUTHOR + "\n" + DATE + " for " + JAM + ". Theme \"" + THEME + "\"";
        Refs.obj.TitleText.text = TITLE;
        Refs.obj.InstructionsText.text = INSTRUCTIONS;
        // Goes through the setter so every existing audio source takes the saved volume at once;
        // defaults to 1 when nothing was saved.
        Volume = PlayerPrefs.GetFloat("Volume", 1.0f);
        Refs.obj.VolumeSlider.value = Volume;
        Camera.main.backgroundColor = GetCategoryColor(ColorCategory.BACKGROUND);
        Validate();

        // Credits
        Refs.obj.FullCreditsText.text = CREDITS;
        // The credits rect is grown to the text's preferred height so a scroll view can show all
        // of it.
        Refs.obj.FullCreditsRT.sizeDelta = new Vector2(Refs.obj.FullCreditsRT.rect.width, Refs.obj.FullCreditsText.preferredHeight);
        CloseAllHelpPanels();
        // OpenHelpPanel closes all panels itself, so the call above it only repeats that work.
        OpenHelpPanel("INSTRUCTIONS");

        UpdateUI();
    }

    public void Validate()
    {
        // Make sure there is an audio track set up
        if (Refs.obj.MusicAudio.clip == null)
        {
            Debug.Log("Select Music");
            return;
        }
    }

    /// <summary>
    /// Called by Unity every frame
    /// </summary>
    void Update()
    {
        // Resize windows
        if (LastScreenResizeIndex < ScreenshotResolutions.Count)
        {
            // Each frame sets one resolution, and the capture below takes it in the same frame.
            Vector2 resolution = ScreenshotResolutions[LastScreenResizeIndex];
            int xResolution = Mathf.RoundToInt(resolution.x);
            int yResolution = Mathf.RoundToInt(resolution.y);
            Screen.SetResolution(xResolution, yResolution, false);
            LastScreenResizeIndex++;
        }

        // Capture screenshots of all of our required resolutions
        if (LastScreenshotCapturedIndex < ScreenshotResolutions.Count)
        {
            int xResolution = Screen.width;
            int yResolution = Screen.height;
            Application.CaptureScreenshot("screenshot_" + xResolution + "x" + yResolution + ".png");
            LastScreenshotCapturedIndex++;
        }

        if(GameState != GameStates.PLAYING)
        {
            return;
        }
    }



    /// <summary>
    /// Pauses the game locally
    /// </summary>
    public void PauseGame()
    {
        GameState = GameStates.PAUSED;
        // A timescale of zero stops Time.deltaTime-driven movement, including the camera's lerp.
        Time.timeScale = 0f;
        UpdateUI();
    }

    /// <summary>
    /// Unpauses the game locally
    /// </summary>
    public void UnpauseGame()
    {
        GameState = GameStates.PLAYING;
        Time.timeScale = 1f;
        UpdateUI();
    }

    /// <summary>
    /// This is a method used by only by the player to pause the game via the gui
    /// </summary>
    public void INPUT_PauseGame()
    {
        PauseGame();
    }

    /// <summary>
    /// This is a method used by only by the player to unpause the game via the gui
    /// </summary>
    public void INPUT_UnpauseGame()
    {
        UnpauseGame();
    }

    /// <summary>
    /// Opens the developer's Twitter page
    /// </summary>
    public void INPUT_OpenTwitter()
    {
        Application.OpenURL("https://twitter.com/ExampleStudioGames");
    }

    /// <summary>
    /// Opens the developer's web page.
    /// </summary>
    public void INPUT_OpenRenvaVel()
    {
        Application.OpenURL("http://jordanvale.example/");
    }

    /// <summary>
    /// Opens the page of the One Hour Game Jam we are participating in
    /// </summary>
    public void INPUT_OpenJam()
    {
        Application.OpenURL("http://onehourgamejam.com/");
    }

    /// <summary>
    /// Opens the instructions screen
    /// </summary>
    public void INPUT_OpenInstructions()
    {
        // The state is set before UpdateUI so the instructions screen is the one shown.
        GameState = GameStates.INSTRUCTIONS;
        CloseAllHelpPanels();
        OpenHelpPanel("INSTRUCTIONS");
        UpdateUI();
    }

    /// <summary>
    /// Closes the instructions screen and starts playing
    /// </summary>
    public void INPUT_CloseInstructions()
    {
        GameState = GameStates.PLAYING;
        UpdateUI();
    }

    /// <summary>
    /// Sets the volume of the game
    /// </summary>
    public void INPUT_SetVolume()
    {
        Volume = Refs.obj.VolumeSlider.value;
        // Saved so Start restores the same volume next launch.
        PlayerPrefs.SetFloat("Volume", Volume);
    }

    /// <summary>
    /// Reloads the game
    /// </summary>
    public void INPUT_Restart()
    {
        // The scene name must match a scene in the build settings.
        SceneManager.LoadScene("scene");
    }

    /// <summary>
    /// Quits the game
    /// </summary>
    public void INPUT_QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Opens a particular help panel associated with the button that was clicked
    /// </summary>
    /// <param name="panel"></param>
    public void INPUT_OpenHelpPanel(string panel)
    {
        CloseAllHelpPanels();
        OpenHelpPanel(panel);
    }

    /// <summary>
    /// Closes all help panels
    /// </summary>
    void CloseAllHelpPanels()
    {
        Refs.obj.HelpInstructionsButton.interactable = true;
        Refs.obj.HelpCreditsButton.interactable = true;
        Refs.obj.HelpSettingsButton.interactable = true;
        Refs.obj.HelpControlsButton.interactable = true;

        Refs.obj.HelpInstructionsPanel.SetActive(false);
        Refs.obj.HelpCreditsPanel.SetActive(false);
        Refs.obj.HelpSettingsPanel.SetActive(false);
        Refs.obj.HelpControlsPanel.SetActive(false);
    }

    /// <summary>
    /// Called from multiple methods to open the proper tab.
    /// </summary>
    /// <param name="panel"></param>
    void OpenHelpPanel(string panel)
    {
        CloseAllHelpPanels();

        // Names are matched exactly and are case sensitive; anything else logs an error and leaves
        // every panel closed.
        switch (panel)
        {
            case "INSTRUCTIONS":
                Refs.obj.HelpInstructionsPanel.SetActive(true);
                // The open tab's button is disabled so it reads as the selected tab.
                Refs.obj.HelpInstructionsButton.interactable = false;
                break;
            case "CREDITS":
                Refs.obj.HelpCreditsPanel.SetActive(true);
                Refs.obj.HelpCreditsButton.interactable = false;
                break;
            case "SETTINGS":
                Refs.obj.HelpSettingsPanel.SetActive(true);
                Refs.obj.HelpSettingsButton.interactable = false;
                break;
            case "CONTROLS":
                Refs.obj.HelpControlsPanel.SetActive(true);
                Refs.obj.HelpControlsButton.interactable = false;
                break;
            default:
                Debug.LogError("Unknown help panel identifier: " + panel);
                break;
        }
    }



    /// <summary>
    /// Makes changes to the UI
    /// </summary>
    public void Win()
    {
        GameState = GameStates.WIN;
        UpdateUI();
    }

    /// <summary>
    /// Makes changes to the UI
    /// </summary>
    public void GameOver()
    {
        GameState = GameStates.GAME_OVER;
        UpdateUI();
    }

    /// <summary>
    /// Makes sure the correct UI elements are displayed depending on the game state
    /// </summary>
    public void UpdateUI()
    {
        // Close everything
        Refs.obj.InstructionsScreen.SetActive(false);
        // Everything is hidden first so each state only has to turn on what it needs.
        Refs.obj.GameButtons.SetActive(false);
        Refs.obj.ScoreDisplay.SetActive(false);
        Refs.obj.GameOverScreen.SetActive(false);
        Refs.obj.PauseScreen.SetActive(false);

        switch (GameState)
        {
            case GameStates.INSTRUCTIONS:
                Refs.obj.InstructionsScreen.SetActive(true);
                // The score display only shows when UsesScore is true, even in states that list
                // it.
                Refs.obj.ScoreDisplay.SetActive(UsesScore);
                break;
            case GameStates.PLAYING:
                Refs.obj.GameButtons.SetActive(true);
                Refs.obj.ScoreDisplay.SetActive(UsesScore);
                break;
            case GameStates.PAUSED:
                Refs.obj.PauseScreen.SetActive(true);
                break;
            case GameStates.WIN:
                Refs.obj.GameOverHeader.text = "You win!";
                Refs.obj.GameOverScreen.SetActive(true);
                break;
            case GameStates.GAME_OVER:
                Refs.obj.GameOverHeader.text = "Game Over";
                Refs.obj.GameOverScreen.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Retrieves the color for a given UI category defined in UIColors
    /// </summary>
    /// <param name="colorCategory"></param>
    /// <returns></returns>
    public Color GetCategoryColor(ColorCategory colorCategory)
    {
        // The first match wins if a category is listed twice.
        foreach (UIColor cc in UIColors)
        {
            if (cc.Category == colorCategory)
            {
                return cc.Color;
            }
        }

        Debug.LogError("Missing colour for colour category " + colorCategory);
        // Magenta is returned so a missing colour stands out on screen instead of failing.
        return Color.magenta;
    }

    /// <summary>
    /// Toggles touch input according to the settings toggle
    /// </summary>
    public void INPUT_ToggleTouchInput()
    {
        // The flag is handed on to every interpreter, which shows or hides its touch controls at once.
        InputController.obj.TouchInputEnabled = Refs.obj.TouchInputToggle.isOn;
    }

    /// <summary>
    /// Determines the number of gamepads that are plugged in to the device
    /// </summary>
    /// <returns></returns>
    public int GetGamepadNumber()
    {
        foreach (string s in Input.GetJoystickNames())
        {
            Debug.Log(s);
        }
        return Input.GetJoystickNames().Length;
    }


    /// <summary>
    /// Resets the color of all product buttons to white.
    /// </summary>
    public void INPUT_SelectImage()
    {
        // Every product button goes back to white, clearing any earlier highlight.
        foreach (Image button in Buttons)
        {
            button.color = Color.white;
        }
    }

}
