/*
 * Each test drives the game through the player's command strings (wait, click, key, set, drag,
 * release, axis), one job per test. It then checks the result three ways: through Look, which the
 * tests read as null when an object is not shown; through objects reached by Find,
 * GameController.obj, Refs.obj and the Engine stub; and through the text collected in output. Most
 * tests begin with StartGame and then work from the instructions screen. Time moves only by the
 * waits, so positions and fades are checked at known seconds.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job, played through the player's scenes.</summary>
public class GameTests : PlayerTest
{
    /// <summary>
    /// The four help panels; a tab click is expected to leave exactly one of them shown.
    /// </summary>
    static readonly string[] Panels = { "InstructionsPanel", "CreditsPanel", "SettingsPanel", "ControlsPanel" };

    /// <summary>
    /// Picks the first clone of the customer prefab that Find returns, which is not necessarily the
    /// one nearest the counter.
    /// </summary>
    static Customer FirstCustomer() { return Find("Customer(Clone)").GetComponent<Customer>(); }

    [Fact]
    public void SplashFadesBothLogosThenLoadsTheScene()
    {
        // Two seconds in, the first logo is fully shown; four seconds later it has faded out and
        // the second logo is in, but the next scene only appears after another 2.1 seconds.
        Run("wait 2");
        Assert.StartsWith("Logo1 alpha 1 ", Look("Logo1"));
        Run("wait 4");
        Assert.StartsWith("Logo1 alpha 0 ", Look("Logo1"));
        Assert.StartsWith("Logo2 alpha 1 ", Look("Logo2"));
        Assert.Null(Look("InstructionsScreen"));
        Run("wait 2.1");
        Assert.NotNull(Look("InstructionsScreen"));

        // A fresh player starts the splash over, and clicking Skip reaches the instructions screen
        // without the waits.
        player = new Player();
        Run("click Skip");
        Assert.NotNull(Look("InstructionsScreen"));
    }

    [Fact]
    public void GameStartShowsTheInstructionsFadesInAndRestoresTheVolume()
    {
        // Saved before the game starts, so the volume the game shows can only have come from the
        // stored preference.
        PlayerPrefs.SetFloat("Volume", 0.3f);
        Run("click Skip", "wait 0.5");
        // Half a second in, the black fader's alpha reads 0.6; by 1.2 seconds it is removed.
        Assert.StartsWith("StartFader #000000FF alpha 0.6", Look("StartFader"));
        Assert.Equal("Title \"Sales Professional\" #FFEB04FF", Look("Title"));
        Assert.Contains(GameController.INSTRUCTIONS, Look("Instructions"));
        Assert.Contains("This game was made by Jordan Vale", Look("Credits"));
        Assert.StartsWith("InstructionsTab (not interactable)", Look("InstructionsTab"));
        Assert.Equal(Color.blue, Camera.main.backgroundColor);
        Assert.Equal("Music volume 0.3 at (0, 0, 0)", Look("Music"));
        Assert.Equal(0.3f, Refs.obj.VolumeSlider.value);
        Run("wait 0.7");
        Assert.Null(Look("StartFader"));
    }

    [Fact]
    public void HelpTabsOpenOneAtATimeAndAnUnknownOneClosesAll()
    {
        StartGame();
        foreach (string tab in new[] { "Credits", "Settings", "Controls", "Instructions" })
        {
            Run("click " + tab + "Tab");
            // Exactly the clicked tab's panel is shown, and that tab's button turns
            // non-interactable while its panel is open.
            Assert.Equal(new[] { tab + "Panel" }, Panels.Where(p => Look(p) != null));
            Assert.StartsWith(tab + "Tab (not interactable)", Look(tab + "Tab"));
        }
        // Called directly because no tab passes this identifier: it is expected to log an error
        // and to close every panel rather than keep the last one.
        GameController.obj.INPUT_OpenHelpPanel("HELP");
        Assert.Contains("Error: Unknown help panel identifier: HELP", output.ToString());
        Assert.DoesNotContain(Panels, p => Look(p) != null);
    }

    [Fact]
    public void PlaySpawnsCustomersWhoWalkDownToTheCounter()
    {
        StartGame();
        Run("click Play", "wait 3");
        Assert.Null(Look("InstructionsScreen"));
        Assert.NotNull(Look("GameButtons"));
        Assert.Equal("Score \"Score: 0\" #FFFFFFFF", Look("Score"));
        // Spawners are told apart by the parent of each customer clone, so this counts which
        // spawners have produced someone in the first three seconds.
        string[] spawners = Engine.All().Where(go => go.name == "Customer(Clone)").Select(go => go.transform.parent.name).Distinct().OrderBy(n => n).ToArray();
        Assert.Equal(new[] { "Spawner1", "Spawner2" }, spawners);

        Customer customer = FirstCustomer();
        float y = customer.transform.position.y;
        Run("wait 1");
        // One second is twenty frames of the stub's 0.05 s step, and the customer drops 40 units
        // in it, checked to two decimals.
        Assert.Equal(y - 40, customer.transform.position.y, 2);

        // A score of 10 brings the third spawner into play; thirteen seconds later the game has
        // ended.
        GameController.obj.Score = 10;
        Run("wait 3.1");
        Assert.Contains(Engine.All(), go => go.name == "Customer(Clone)" && go.transform.parent.name == "Spawner3");
        Run("wait 10");
        Assert.Equal("GameOverHeader \"Game Over\" #FF0000FF", Look("GameOverHeader"));
    }

    [Fact]
    public void ProductButtonOrKeySelectsItsProductInYellow()
    {
        StartGame();
        Run("click Play", "click GREEN");
        Assert.Equal(GameController.Product.GREEN, GameController.obj.SelectedProduct);
        Assert.Equal("GREEN #FFEB04FF", Look("GREEN"));
        // Keys map to products by index plus one, so Alpha1 is RED. Selecting by key also turns
        // the previously selected product back to white.
        Run("key Alpha1");
        Assert.Equal(GameController.Product.RED, GameController.obj.SelectedProduct);
        Assert.Equal("RED #FFEB04FF", Look("RED"));
        Assert.Equal("GREEN #FFFFFFFF", Look("GREEN"));
    }

    [Fact]
    public void ServingTheWantedProductScoresOneAndAnyOtherCostsTen()
    {
        StartGame();
        Run("click Play", "wait 3");
        // No new customer comes between the choice of a customer and the click on it
        foreach (CustomerSpawner spawner in Object.FindObjectsOfType(typeof(CustomerSpawner))) spawner.Timer = 100;
        Customer customer = FirstCustomer();
        // The key for the customer's own product scores 1, and the served customer is expected to
        // be gone.
        Run("key Alpha" + ((int)customer.DesiredProduct + 1), "click Customer(Clone)");
        Assert.Equal(1, GameController.obj.Score);
        Assert.False(customer);

        customer = FirstCustomer();
        // Shifts to the next of the five products, wrapping round: for product index 4, (5 % 5) +
        // 1 gives Alpha1, product 0. A wrong product takes 10, so the score goes from 1 to -9.
        Run("key Alpha" + (((int)customer.DesiredProduct + 1) % 5 + 1), "click Customer(Clone)");
        Assert.Equal(-9, GameController.obj.Score);
        Assert.False(customer);
        Assert.Equal("Score \"Score: -9\" #FFFFFFFF", Look("Score"));
    }

    [Fact]
    public void PauseStopsCustomersAndHelpRestartAndQuitWork()
    {
        StartGame();
        // The first customers are on screen by 2.1 seconds; while paused, a second of waiting
        // leaves the customer's y unchanged.
        Run("click Play", "wait 2.1", "click Pause");
        Transform customer = FirstCustomer().transform;
        float y = customer.position.y;
        Run("wait 1");
        Assert.Equal(y, customer.position.y);
        Assert.NotNull(Look("PauseScreen"));
        Run("click Resume", "wait 1");
        // After resuming, a second should again cover about 40 units, so more than 39 allows for
        // rounding.
        Assert.True(customer.position.y < y - 39);

        Run("click Help");
        Assert.NotNull(Look("InstructionsScreen"));
        Assert.Null(Look("GameButtons"));

        GameController before = GameController.obj;
        // Restart must build a new controller and put the time scale back to 1, which pause had
        // changed.
        Run("click Play", "click Pause", "click Restart", "wait 0.1");
        Assert.NotSame(before, GameController.obj);
        Assert.NotNull(Look("InstructionsScreen"));
        Assert.Equal(1f, Time.timeScale);
        Run("click Quit");
        // In the Engine stub, Application.Quit only sets this flag.
        Assert.True(Engine.quit);
    }

    [Fact]
    public void LinkButtonsOpenTheirAddresses()
    {
        StartGame();
        Run("click CreditsTab", "click Twitter", "click Website", "click Jam");
        Assert.Contains("Open URL: https://twitter.com/ExampleStudioGames\n", output.ToString());
        Assert.Contains("Open URL: http://jordanvale.example/\n", output.ToString());
        Assert.Contains("Open URL: http://onehourgamejam.com/\n", output.ToString());
    }

    [Fact]
    public void VolumeIsSetEverywhereAndSavedAndTouchToggleShowsVirtualControls()
    {
        StartGame();
        Run("click SettingsTab", "set VolumeSlider 0.25");
        // The slider's value reaches every audio source in the scene, not only the music.
        Assert.All((AudioSource[])Object.FindObjectsOfType(typeof(AudioSource)), source => Assert.Equal(0.25f, source.volume));
        // A new player reads the volume back from the prefs file, so this checks that the setting
        // was saved and not only held in memory.
        player = new Player();
        StartGame();
        Assert.Equal(0.25f, Refs.obj.VolumeSlider.value);

        Run("click SettingsTab", "set TouchInputToggle true");
        // Touch input shows the primary button and the left joystick; the secondary button is not
        // expected in this game.
        Assert.NotNull(Look("VirtualButtonPrimary"));
        Assert.NotNull(Look("VirtualJoystickLeft"));
        Assert.Null(Look("VirtualButtonSecondary"));
        Run("set TouchInputToggle false");
        Assert.Null(Look("VirtualButtonPrimary"));
        Assert.Null(Look("VirtualJoystickLeft"));
    }

    [Fact]
    public void ControlsShowMappingsAndInputReachesTheDebugTextAndListeners()
    {
        StartGame();
        Run("click ControlsTab");
        Assert.Equal("Text \"Serve customer\" #FFFFFFFF", Look("Text"));
        Assert.Equal("Serve customer", Refs.obj.KeyboardSpace.Text.text);
        Assert.Null(Look("MouseRight"));

        // Dragging the left joystick up from its centre gives a positive vertical value. The debug
        // text lists the horizontal and vertical joystick values, then the two mouse axes, with MH
        // taken from the axis set here.
        Run("axis MouseHorizontal 0.5", "click SettingsTab", "set TouchInputToggle true", "drag VirtualJoystickLeft 150 200", "wait 1");
        float v = Refs.obj.VirtualJoystickLeft.Interpret().y;
        Assert.True(v > 0);
        Assert.Equal("H: 0\nV: " + v + "\nMH: 0.5\nMV: 0", Refs.obj.DebugText1.text);
        Run("release VirtualJoystickLeft", "axis MouseHorizontal 0", "wait 1");
        Assert.Equal("H: 0\nV: 0\nMH: 0\nMV: 0", Refs.obj.DebugText1.text);

        // Each button press is logged in order: the virtual button, then Mouse0 from its click,
        // then the key.
        Run("click VirtualButtonPrimary", "wait 0.1", "key Alpha1");
        Assert.Contains("Button VirtualButtonPrimary\nButton Mouse0\nButton Alpha1\n", output.ToString());
    }

    [Fact]
    public void ColourersTakeTheirCategoryKeepingAlphaAndAMissingOneIsMagenta()
    {
        StartGame();
        // E6 is the instructions screen's own alpha, which a colourer keeps while it sets the
        // colour.
        Assert.Equal("InstructionsScreen #000000E6", Look("InstructionsScreen"));
        // With the colour table emptied, a colourer added afterwards finds no entry for BUTTON,
        // logs an error and falls back to magenta.
        GameController.obj.UIColors.Clear();
        Find("Play").AddComponent<UIColorer>();
        Run("wait 0.1");
        Assert.Equal("Play #FF00FFFF", Look("Play"));
        Assert.Contains("Error: Missing colour for colour category BUTTON", output.ToString());
    }

    [Fact]
    public void CameraLineGraphicAudioAndWinDoTheirParts()
    {
        StartGame();
        Run("wait 5", "click ControlsTab", "wait 0.1");
        Assert.Equal("MainCamera at (0, 200, -10)", Look("MainCamera"));

        RectTransform line = Find("Line").GetComponent<UILineRenderer>().RT;
        Assert.Equal(200, line.position.x, 2);
        Assert.Equal(400, line.position.y, 2);
        // 282.843 is 200 × √2, the length of a line whose ends differ by 200 on both axes. Its
        // rotation of 225 degrees points it down and to the left.
        Assert.Equal(282.843f, line.sizeDelta.x, 2);
        Assert.Equal(2, line.sizeDelta.y);
        Assert.Equal(225, line.rotation.eulerAngles.z, 3);

        Run("click SettingsTab", "set TouchInputToggle true");
        Assert.Equal("VirtualJoystickLeft", Look("VirtualJoystickLeft"));

        GameController.obj.Volume = 0.5f;
        // Each sound is expected to go to its own source in call order, at the controller's
        // volume. No frame passes in between, so both clips are still within their length and
        // count as playing.
        AudioController.obj.PlaySound(SoundCategory.BEEP);
        AudioController.obj.PlaySound(SoundCategory.BOOP);
        AudioSource[] sources = AudioController.obj.AudioSources;
        Assert.Equal(new[] { "Beep", "Boop" }, sources.Take(2).Select(s => s.clip.name));
        Assert.All(sources.Take(2), s => Assert.True(s.isPlaying && s.volume == 0.5f));
        Assert.False(sources[2].isPlaying);

        GameController.obj.Win();
        Assert.StartsWith("GameOverHeader \"You win!\"", Look("GameOverHeader"));
    }

    [Fact]
    public void ScreenshotsCaptureEachListedResolutionOnceAtThatSize()
    {
        StartGame();
        string folder = Directory.CreateTempSubdirectory().FullName, before = Directory.GetCurrentDirectory();
        // Screenshots are written relative to the working directory, so it is moved to a temporary
        // folder and restored before the asserts.
        Directory.SetCurrentDirectory(folder);
        GameController.obj.ScreenshotResolutions.AddRange(new[] { new Vector2(640, 480), new Vector2(320, 200) });
        Run("wait 0.5");
        Directory.SetCurrentDirectory(before);
        Assert.Equal(new[] { "screenshot_320x200.png", "screenshot_640x480.png" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));
        byte[] png = File.ReadAllBytes(Path.Combine(folder, "screenshot_320x200.png"));
        // Bytes 16 to 23 are the IHDR width and height in big-endian order, after the 8-byte
        // signature, the chunk length and the chunk type. 0, 0, 1, 64 is 256 + 64 = 320, and 0, 0,
        // 0, 200 is 200.
        Assert.Equal(new byte[] { 0, 0, 1, 64, 0, 0, 0, 200 }, png.Skip(16).Take(8));
        Directory.Delete(folder, true);
    }

    [Fact]
    public void JoystickAtItsEdgeGivesOneAlsoWhenNotSquare()
    {
        StartGame();
        // A drag to the joystick's edge gives exactly 1 on one axis and 0 on the other.
        Run("click SettingsTab", "set TouchInputToggle true", "drag VirtualJoystickLeft 400 150", "wait 1");
        Assert.Equal("H: 1\nV: 0\nMH: 0\nMV: 0", Refs.obj.DebugText1.text);

        // A joystick twice as wide as it is high must still reach 1 at its top edge, so the value
        // is scaled per axis. MV 1 in the debug text shows the right joystick feeding that axis.
        Refs.obj.VirtualJoystickRight.RT.sizeDelta = new Vector2(200, 100);
        Run("release VirtualJoystickLeft", "drag VirtualJoystickRight 650 400", "wait 1");
        Assert.Equal(1f, Refs.obj.VirtualJoystickRight.ValueAtTouch.y);
        Assert.Equal("H: 0\nV: 0\nMH: 0\nMV: 1", Refs.obj.DebugText1.text);
    }
}
