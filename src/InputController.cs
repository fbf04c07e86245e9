using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds one InputInterpreter for each input mapping, from the hardware controls, indicators,
/// virtual buttons and joysticks of that mapping, and runs them every frame.
/// </summary>
public class InputController : MonoBehaviour
{
    /// <summary>
    /// A reference to this input controller
    /// </summary>
    public static InputController obj;

    /// <summary>
    /// Every mapping by id: whether it is in use, the action's name that its indicators show and
    /// the label of its virtual button.
    /// </summary>
    public static Dictionary<string, ButtonData> MappingNames = new Dictionary<string, ButtonData>
    {
        { ButtonCodes.HORIZONTAL, new ButtonData(true, "Move horizontally", "") },
        { ButtonCodes.VERTICAL, new ButtonData(true, "Move vertically", "") },
        { ButtonCodes.MOUSE_HORIZONTAL, new ButtonData(true, "Look horizontally", "") },
        { ButtonCodes.MOUSE_VERTICAL, new ButtonData(true, "Look vertically", "") },
        { ButtonCodes.PRIMARY_ACTION, new ButtonData(true, "Serve customer", "Serve") },
        { ButtonCodes.SECONDARY_ACTION, new ButtonData(false, "Secondary action", "B") },
        { ButtonCodes.TERTIARY_ACTION, new ButtonData(false, "Tertiary action", "X") },
        { ButtonCodes.QUATERNARY_ACTION, new ButtonData(false, "Quaternary action", "Y") },
        { ButtonCodes.SELECT_1, new ButtonData(true, "Select product 1", "1") },
        { ButtonCodes.SELECT_2, new ButtonData(true, "Select product 2", "2") },
        { ButtonCodes.SELECT_3, new ButtonData(true, "Select product 3", "3") },
        { ButtonCodes.SELECT_4, new ButtonData(true, "Select product 4", "4") },
        { ButtonCodes.TRIGGER_LEFT, new ButtonData(false, "Left trigger", "LT") },
        { ButtonCodes.TRIGGER_RIGHT, new ButtonData(false, "Right trigger", "RT") },
        { ButtonCodes.SHOULDER_LEFT, new ButtonData(false, "Left shoulder", "LB") },
        { ButtonCodes.SHOULDER_RIGHT, new ButtonData(false, "Right shoulder", "RB") }
    };

    /// <summary>
    /// Scripts that want to hear of button presses add themselves here; every interpreter and
    /// virtual button calls this same list.
    /// </summary>
    public List<System.Action<string>> ButtonListeners = new List<System.Action<string>>();

    public List<InputInterpreter> Interpreters = new List<InputInterpreter>();

    /// <summary>
    /// The axis mappings' values in this frame, 0 at rest
    /// </summary>
    public float h, v, mh, mv;

    bool touchInputEnabled = false;
    /// <summary>
    /// Shows or hides the virtual buttons and joysticks of every mapping
    /// </summary>
    public bool TouchInputEnabled
    {
        get { return touchInputEnabled; }
        set
        {
            touchInputEnabled = value;
            foreach (InputInterpreter interpreter in Interpreters)
            {
                interpreter.SetTouchInput(value);
            }
        }
    }

    void Awake()
    {
        obj = this;
        ButtonListeners.Add(button => Debug.Log("Button " + button));
    }

    void Start()
    {
        Refs r = Refs.obj;
        Axis(ButtonCodes.HORIZONTAL, r.VirtualJoystickLeft, VirtualJoystickAxis.X, r.PhoneHorizontal, value => h = value,
            new Control(ButtonCodes.HORIZONTAL, r.KeyboardHorizontal),
            new Control(ButtonCodes.JOYSTICK_LEFT_HORIZONTAL, r.GamepadJoystickLeftHorizontal));
        Axis(ButtonCodes.VERTICAL, r.VirtualJoystickLeft, VirtualJoystickAxis.Y, r.PhoneVertical, value => v = value,
            new Control(ButtonCodes.VERTICAL, r.KeyboardVertical),
            new Control(ButtonCodes.JOYSTICK_LEFT_VERTICAL, r.GamepadJoystickLeftVertical));
        Axis(ButtonCodes.MOUSE_HORIZONTAL, r.VirtualJoystickRight, VirtualJoystickAxis.X, r.PhoneMouseHorizontal, value => mh = value,
            new Control(ButtonCodes.MOUSE_HORIZONTAL, r.MouseHorizontal),
            new Control(ButtonCodes.JOYSTICK_RIGHT_HORIZONTAL, r.GamepadJoystickRightHorizontal));
        Axis(ButtonCodes.MOUSE_VERTICAL, r.VirtualJoystickRight, VirtualJoystickAxis.Y, r.PhoneMouseVertical, value => mv = value,
            new Control(ButtonCodes.MOUSE_VERTICAL, r.MouseVertical),
            new Control(ButtonCodes.JOYSTICK_RIGHT_VERTICAL, r.GamepadJoystickRightVertical));

        // Gamepad buttons are numbered differently on each OS
        Button(ButtonCodes.PRIMARY_ACTION, r.VirtualButtonPrimary, r.PhonePrimary, 0.5f,
            new Control(KeyCode.Mouse0, r.MouseLeft),
            new Control(KeyCode.Space, r.KeyboardSpace),
            new Control(KeyCode.Return, r.KeyboardEnter),
            new Control(KeyCode.JoystickButton0, KeyCode.JoystickButton16, KeyCode.JoystickButton0, r.GamepadA));
        Button(ButtonCodes.SECONDARY_ACTION, r.VirtualButtonSecondary, r.PhoneSecondary, 0.5f,
            new Control(KeyCode.Mouse1, r.MouseRight),
            new Control(KeyCode.LeftControl, r.KeyboardCtrl),
            new Control(KeyCode.Escape, r.KeyboardEsc),
            new Control(KeyCode.JoystickButton1, KeyCode.JoystickButton17, KeyCode.JoystickButton1, r.GamepadB));
        Button(ButtonCodes.TERTIARY_ACTION, r.VirtualButtonTertiary, r.PhoneTertiary, 0.5f,
            new Control(KeyCode.Mouse2, r.MouseMiddle),
            new Control(KeyCode.LeftAlt, r.KeyboardAlt),
            new Control(KeyCode.JoystickButton2, KeyCode.JoystickButton18, KeyCode.JoystickButton2, r.GamepadX));
        Button(ButtonCodes.QUATERNARY_ACTION, r.VirtualButtonQuaternary, r.PhoneQuarternary, 0.5f,
            new Control(KeyCode.Mouse3, r.Mouse4),
            new Control(KeyCode.LeftShift, r.KeyboardShift),
            new Control(KeyCode.JoystickButton3, KeyCode.JoystickButton19, KeyCode.JoystickButton3, r.GamepadY));

        // The D-pad is two axes; down and left fire below their negative threshold
        Button(ButtonCodes.SELECT_1, r.VirtualButtonAction1, r.PhoneButton1, 0.5f,
            new Control(KeyCode.Alpha1, r.KeyboardNumber1),
            new Control(ButtonCodes.DPAD_VERTICAL, r.GamepadDPadUp));
        Button(ButtonCodes.SELECT_2, r.VirtualButtonAction2, r.PhoneButton2, 0.5f,
            new Control(KeyCode.Alpha2, r.KeyboardNumber2),
            new Control(ButtonCodes.DPAD_HORIZONTAL, r.GamepadDPadRight));
        Button(ButtonCodes.SELECT_3, r.VirtualButtonAction3, r.PhoneButton3, -0.5f,
            new Control(KeyCode.Alpha3, r.KeyboardNumber3),
            new Control(ButtonCodes.DPAD_VERTICAL, r.GamepadDPadDown));
        Button(ButtonCodes.SELECT_4, r.VirtualButtonAction4, r.PhoneButton4, -0.5f,
            new Control(KeyCode.Alpha4, r.KeyboardNumber4),
            new Control(ButtonCodes.DPAD_HORIZONTAL, r.GamepadDPadLeft));

        Button(ButtonCodes.TRIGGER_LEFT, r.VirtualButtonTriggerLeft, r.PhoneTriggerLeft, 0.5f,
            new Control(KeyCode.Q, r.KeyboardQ),
            new Control(ButtonCodes.TRIGGER_LEFT_AXIS, r.GamepadTriggerLeft));
        Button(ButtonCodes.TRIGGER_RIGHT, r.VirtualButtonTriggerRight, r.PhoneTriggerRight, 0.5f,
            new Control(KeyCode.E, r.KeyboardE),
            new Control(ButtonCodes.TRIGGER_RIGHT_AXIS, r.GamepadTriggerRight));
        Button(ButtonCodes.SHOULDER_LEFT, r.VirtualButtonShoulderLeft, r.PhoneShoulderLeft, 0.5f,
            new Control(KeyCode.F, r.KeyboardF),
            new Control(KeyCode.JoystickButton4, KeyCode.JoystickButton13, KeyCode.JoystickButton4, r.GamepadShoulderLeft));
        Button(ButtonCodes.SHOULDER_RIGHT, r.VirtualButtonShoulderRight, r.PhoneShoulderRight, 0.5f,
            new Control(KeyCode.G, r.KeyboardG),
            new Control(KeyCode.JoystickButton5, KeyCode.JoystickButton14, KeyCode.JoystickButton5, r.GamepadShoulderRight));
    }

    void Update()
    {
        // The axis listeners only hear of an axis away from rest, so every value starts the frame at 0
        h = v = mh = mv = 0;
        foreach (InputInterpreter interpreter in Interpreters)
        {
            interpreter.Interpret();
        }
    }

    void Axis(string id, VirtualJoystick joystick, VirtualJoystickAxis joystickAxis, ControlIndicator touchIndicator, System.Action<float> listener, params Control[] controls)
    {
        Map(id, joystick, joystickAxis, null, touchIndicator, listener, 0f, controls);
    }

    void Button(string id, VirtualButton button, ControlIndicator touchIndicator, float axisThreshold, params Control[] controls)
    {
        Map(id, null, VirtualJoystickAxis.NONE, button, touchIndicator, null, axisThreshold, controls);
    }

    /// <summary>
    /// Key controls become buttons; axis controls become analog axes where the mapping has an axis
    /// listener, else button axes that fire past the threshold (below it when it is negative).
    /// A control given per OS takes the key or axis of the OS that the game runs on.
    /// </summary>
    void Map(string id, VirtualJoystick joystick, VirtualJoystickAxis joystickAxis, VirtualButton button, ControlIndicator touchIndicator, System.Action<float> axisListener, float axisThreshold, Control[] controls)
    {
        List<KeyCode> buttons = new List<KeyCode>();
        List<AxisInterpreter> buttonAxis = new List<AxisInterpreter>();
        List<AxisData> axis = new List<AxisData>();
        List<ControlIndicator> displays = new List<ControlIndicator> { touchIndicator };
        foreach (Control control in controls)
        {
            if (string.IsNullOrEmpty(control.GetAxis()))
            {
                buttons.Add(control.GetKey());
            }
            else if (axisListener != null)
            {
                axis.Add(new AxisData(control.GetAxis()));
            }
            else
            {
                buttonAxis.Add(new AxisInterpreter(control.GetAxis(), axisThreshold > 0, axisThreshold));
            }
            displays.Add(control.Indicator);
        }

        List<System.Action<string, float>> axisListeners = new List<System.Action<string, float>>();
        if (axisListener != null)
        {
            axisListeners.Add((axisName, value) => axisListener(value));
        }

        Interpreters.Add(new InputInterpreter(id,
            buttons, new List<KeyCode>(), new List<KeyCode>(), new List<KeyCode>(),
            buttonAxis, new List<AxisInterpreter>(), new List<AxisInterpreter>(), new List<AxisInterpreter>(),
            axis, new List<AxisData>(), new List<AxisData>(), new List<AxisData>(),
            joystick ? new List<VirtualJoystick> { joystick } : new List<VirtualJoystick>(), joystickAxis,
            button ? new List<VirtualButton> { button } : new List<VirtualButton>(),
            ButtonListeners, axisListeners, displays));
    }
}
