/*
 * A scene-wide registry of references assigned in the Inspector. Awake stores the instance in the
 * static obj, so other scripts reach the canvas, virtual joysticks and buttons, help and settings
 * panels, control indicators and game screens without searching the scene. Only the last Refs to
 * run Awake is kept, and a read of Refs.obj before any Awake returns null.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Refs : MonoBehaviour
{
    public static Refs obj;


    [Header("Canvas")]
    public Canvas Canvas;
    [Header("Virtual Joysticks")]
    public VirtualJoystick VirtualJoystickLeft;
    public VirtualJoystick VirtualJoystickRight;

    [Header("Virtual Button")]
    //virtual buttons
    public VirtualButton VirtualButtonPrimary;
    public VirtualButton VirtualButtonSecondary;
    public VirtualButton VirtualButtonTertiary;
    public VirtualButton VirtualButtonQuaternary;
    public VirtualButton VirtualButtonAction1;
    public VirtualButton VirtualButtonAction2;
    public VirtualButton VirtualButtonAction3;
    public VirtualButton VirtualButtonAction4;
    public VirtualButton VirtualButtonTriggerLeft;
    public VirtualButton VirtualButtonTriggerRight;
    public VirtualButton VirtualButtonShoulderLeft;
    public VirtualButton VirtualButtonShoulderRight;

    [Header("Help Panel")]
    public GameObject InstructionsScreen;
    public TextMeshProUGUI TitleText;
    public TextMeshProUGUI InstructionsText;
    public TextMeshProUGUI CreditsText;
    public TextMeshProUGUI FullCreditsText;
    public RectTransform FullCreditsRT;
    public GameObject HelpInstructionsPanel;
    public GameObject HelpCreditsPanel;
    public GameObject HelpSettingsPanel;
    public GameObject HelpControlsPanel;

    public Button HelpInstructionsButton;
    public Button HelpCreditsButton;
    public Button HelpSettingsButton;
    public Button HelpControlsButton;

    [Header("Settings")]
    public Slider VolumeSlider;
    public Toggle TouchInputToggle;

    [Header("Control Bindings - Mouse")]
    public ControlIndicator MouseLeft;
    public ControlIndicator MouseRight;
    public ControlIndicator MouseMiddle;
    public ControlIndicator Mouse4;
    public ControlIndicator MouseHorizontal;
    public ControlIndicator MouseVertical;

    [Header("Control Bindings - Gamepad")]
    public ControlIndicator GamepadA;
    public ControlIndicator GamepadB;
    public ControlIndicator GamepadX;
    public ControlIndicator GamepadY;

    public ControlIndicator GamepadTriggerLeft;
    public ControlIndicator GamepadTriggerRight;
    public ControlIndicator GamepadShoulderLeft;
    public ControlIndicator GamepadShoulderRight;

    public ControlIndicator GamepadDPadUp;
    public ControlIndicator GamepadDPadDown;
    public ControlIndicator GamepadDPadLeft;
    public ControlIndicator GamepadDPadRight;

    public ControlIndicator GamepadJoystickLeftHorizontal;
    public ControlIndicator GamepadJoystickLeftVertical;
    public ControlIndicator GamepadJoystickRightHorizontal;
    public ControlIndicator GamepadJoystickRightVertical;

    [Header("Control Bindings - Keyboard")]
    public ControlIndicator KeyboardHorizontal;
    public ControlIndicator KeyboardVertical;
    public ControlIndicator KeyboardCtrl;
    public ControlIndicator KeyboardAlt;
    public ControlIndicator KeyboardShift;
    public ControlIndicator KeyboardSpace;
    public ControlIndicator KeyboardEnter;
    public ControlIndicator KeyboardEsc;
    public ControlIndicator KeyboardNumber1;
    public ControlIndicator KeyboardNumber2;
    public ControlIndicator KeyboardNumber3;
    public ControlIndicator KeyboardNumber4;
    public ControlIndicator KeyboardQ;
    public ControlIndicator KeyboardE;
    public ControlIndicator KeyboardF;
    public ControlIndicator KeyboardG;

    [Header("Control Bindings - Phone")]
    public ControlIndicator PhoneHorizontal;
    public ControlIndicator PhoneVertical;
    public ControlIndicator PhoneMouseHorizontal;
    public ControlIndicator PhoneMouseVertical;

    public ControlIndicator PhonePrimary;
    public ControlIndicator PhoneSecondary;
    public ControlIndicator PhoneTertiary;
    public ControlIndicator PhoneQuarternary;
    public ControlIndicator PhoneButton1;
    public ControlIndicator PhoneButton2;
    public ControlIndicator PhoneButton3;
    public ControlIndicator PhoneButton4;

    public ControlIndicator PhoneTriggerLeft;
    public ControlIndicator PhoneTriggerRight;
    public ControlIndicator PhoneShoulderLeft;
    public ControlIndicator PhoneShoulderRight;

    [Header("Debug")]
    public TextMeshProUGUI DebugText1;
    public TextMeshProUGUI DebugText2;

    [Header("UI Screens")]
    public GameStartFadeOut GameStartFader;
    public GameObject GameButtons;
    public AudioSource MusicAudio;
    public GameObject GameOverScreen;
    public GameObject ScoreDisplay;
    public GameObject PauseScreen;
    public TextMeshProUGUI GameOverHeader;

    /// <summary>
    /// Assigning in Awake makes obj available to every Start in the scene, because Unity runs Awake
    /// on loaded active objects before any Start.
    /// </summary>
    private void Awake()
    {
        obj = this;
    }


}
