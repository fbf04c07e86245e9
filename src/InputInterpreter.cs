using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Axis interpreter object used by InputInterpreter
/// </summary>
public class AxisInterpreter
{
    /// <summary>
    /// Mapped axis name
    /// </summary>
    public string AxisName;
    /// <summary>
    /// If true, the axis must be greater than the threshold in order to fire.
    /// If false, the axis must be smaller than the threshold.
    /// </summary>
    public bool GreaterThan;
    /// <summary>
    /// The threshold that must be passed in order to fires off
    /// </summary>
    public float Threshold;

    /// <summary>
    /// Constructs a new axis interpreter
    /// </summary>
    /// <param name="axisName">Mapped axis name</param>
    /// <param name="greaterThan">If true, the axis must be greater than the threshold in order to fire. If false, the axis must be smaller than the threshold.</param>
    /// <param name="threshold">The threshold that must be passed in order to fires off</param>
    public AxisInterpreter(string axisName, bool greaterThan, float threshold)
    {
        // Threshold is compared inclusively in IsDown, so a value exactly equal to it counts as
        // pressed.
        AxisName = axisName;
        GreaterThan = greaterThan;
        Threshold = threshold;
    }

    /// <summary>
    /// Determines if the axis is currently passed through the threshold
    /// </summary>
    /// <returns></returns>
    public bool IsDown()
    {
        // Each call reads the axis fresh, so a held trigger reports true on every frame until it
        // drops back past the threshold.
        if (GreaterThan)
        {
            if(Input.GetAxis(AxisName) >= Threshold)
            {
                return true;
            }
        }
        else
        {
            // With GreaterThan false the threshold is usually negative, e.g. -0.5 fires when the
            // stick is pushed to -0.5 or further.
            if(Input.GetAxis(AxisName) <= Threshold)
            {
                return true;
            }
        }
        return false;
    }
}

/// <summary>
/// This class handles input for a given input mapping
/// </summary>
public class InputInterpreter
{
    public string ID; // Unique identifier

    /// <summary>
    /// Used to determine if the button was just pressed or is being held down
    /// </summary>
    public bool WasButtonDownLastFrame;
    /// <summary>
    /// If true, the input interpreter responds to control events. Otherwise events are ignored.
    /// </summary>
    public bool IsControlActive;

    public List<KeyCode> Buttons;
    public List<KeyCode> ButtonsWin;
    public List<KeyCode> ButtonsMac;
    public List<KeyCode> ButtonsLinux;
    /// <summary>
    /// Button axis are treated as buttons; axis values are a kind of a key code which can trigger events
    /// The contents of these axis are buttons that the player can press (like trigger buttons), a press on this button will be recognized as a button press by the class!
    /// </summary>
    public List<AxisInterpreter> ButtonAxis;
    public List<AxisInterpreter> ButtonAxisWin;
    public List<AxisInterpreter> ButtonAxisMac;
    public List<AxisInterpreter> ButtonAxisLinux;
    /// <summary>
    /// These axis are treated as analog controllers
    /// If these axis change by a more significant margin, the class will convert the input to inputEvents
    /// </summary>
    public List<AxisData> Axis;
    public List<AxisData> AxisWin;
    public List<AxisData> AxisMac;
    public List<AxisData> AxisLinux;
    /// <summary>
    /// These controllers are on-screen controllers ("mobile" game) which are mapped into the input system
    /// and treated as if they were gamepads.
    /// </summary>
    public List<VirtualJoystick> VirtualJoysticks;
    public VirtualJoystickAxis VirtualJoystickAxis;
    public List<VirtualButton> VirtualButtons;
    /// <summary>
    /// A list of all button listeners (all scripts that want to be informed if a button has been pressed)
    /// </summary>
    public List<System.Action<string>> ButtonListeners;
    /// <summary>
    /// A list of all axis listeners (all scripts that want to be informed if an axis has changed)
    /// </summary>
    public List<System.Action<string, float>> AxisListeners;

    /// <summary>
    /// Every list passed in is iterated by the methods below, so none may be null; pass empty lists
    /// instead.
    /// </summary>
    public InputInterpreter(
        string id,
        List<KeyCode> buttons,
        List<KeyCode> buttonsWin,
        List<KeyCode> buttonsMac,
        List<KeyCode> buttonsLinux,
        List<AxisInterpreter> buttonAxis,
        List<AxisInterpreter> buttonAxisWin,
        List<AxisInterpreter> buttonAxisMac,
        List<AxisInterpreter> buttonAxisLinux,
        List<AxisData> axis,
        List<AxisData> axisWin,
        List<AxisData> axisMac,
        List<AxisData> axisLinux,
        List<VirtualJoystick> virtualJoysticks,
        VirtualJoystickAxis virtualJoystickAxis,
        List<VirtualButton> virtualButtons,
        List<System.Action<string>> buttonListeners,
        List<System.Action<string, float>> axisListeners,
        List<ControlIndicator> mappingDisplays
        )
    {
        this.ID = id;
        this.Buttons = buttons;
        this.ButtonsWin = buttonsWin;
        this.ButtonsMac = buttonsMac;
        this.ButtonsLinux = buttonsLinux;
        this.ButtonAxis = buttonAxis;
        this.ButtonAxisWin = buttonAxisWin;
        this.ButtonAxisMac = buttonAxisMac;
        this.ButtonAxisLinux = buttonAxisLinux;
        this.Axis = axis;
        this.AxisWin = axisWin;
        this.AxisMac = axisMac;
        this.AxisLinux = axisLinux;
        this.VirtualJoysticks = virtualJoysticks;
        this.VirtualJoystickAxis = virtualJoystickAxis;
        this.VirtualButtons = virtualButtons;
        this.ButtonListeners = buttonListeners;
        this.AxisListeners = axisListeners;

        // The id must already exist in InputController.MappingNames, otherwise this lookup throws
        // before anything is set up.
        IsControlActive = InputController.MappingNames[id].MappingInUse;

        // Updates the UI displays
        foreach (ControlIndicator ci in mappingDisplays)
        {
            ci.SetActive(IsControlActive); // Should we display this indicator at all
            ci.Setup(InputController.MappingNames[id].MappingName); // Sets up the text of the indicator
        }

        // Mobile controls need to be set up
        foreach (VirtualButton vb in VirtualButtons)
        {
            // Virtual buttons get the listener list itself, so adding listeners later still
            // reaches them.
            vb.SetUp(ButtonListeners, InputController.MappingNames[id].ButtonName, InputController.MappingNames[id].MappingInUse);
        }
        // ! the joysticks are handled by reference and don't use listeners.

        SetTouchInput(InputController.obj.TouchInputEnabled);
    }

    /// <summary>
    /// Runs the interpret method if the control is active
    /// </summary>
    public void Interpret()
    {
        // No Interpreting will be done if control is not active
        if (!IsControlActive) { return; }

        // Buttons are read before axes, so a listener that reacts to a button sees it in the same
        // frame before any axis event.
        InterpretButton();
        InterpretAxis();
    }

    /// <summary>
    /// Interepets the input values captures from the system and fires it off into the game
    /// </summary>
    public void InterpretButton()
    {
        // Keys take priority; button axes are only checked when no key went down this frame.
        string buttonOutput = GetKeyDown();
        if (string.IsNullOrEmpty(buttonOutput))
        {
            buttonOutput = GetAxisDown();
        }

        // If there is output, fire off the event to all listeners
        // Also, make sure that the button we are pressing is not being held down (it must be tapped every time we want to execute it)
        if(!string.IsNullOrEmpty(buttonOutput))
        {
            // Only the first frame of a press fires listeners; output must become empty for one
            // frame before another event can fire.
            if (WasButtonDownLastFrame == false)
            {
                WasButtonDownLastFrame = true;
                foreach (System.Action<string> listener in ButtonListeners)
                {
                    listener.Invoke(buttonOutput);
                }
            }
        }
        else
        {
            // Reset happens only when nothing is pressed, so switching straight from one key to
            // another without a gap does not fire again.
            WasButtonDownLastFrame = false;
        }
    }

    /// <summary>
    /// Interprets the axis given by the problem
    /// </summary>
    public void InterpretAxis()
    {
        // Starting from zero means only a value whose magnitude beats every earlier one wins; ties
        // keep the earlier source.
        float axisOutput = 0f;
        string lastAxisName = null;

        foreach (AxisData axisData in Axis)
        {
            // MultiplyFactor can flip or scale an axis, e.g. a raw 0.5 with factor -2 becomes -1
            // and will outrank a raw 0.8.
            float value = Input.GetAxis(axisData.AxisName) * axisData.MultiplyFactor;
            if(Mathf.Abs(value) > Mathf.Abs(axisOutput))
            {
                axisOutput = value;
                lastAxisName = axisData.AxisName;
            }
        }
        // OS specific stuff
        foreach (AxisData axisData in Control.ForPlatform(AxisWin, AxisMac, AxisLinux))
        {
            float value = Input.GetAxis(axisData.AxisName) * axisData.MultiplyFactor;
            if (Mathf.Abs(value) > Mathf.Abs(axisOutput))
            {
                axisOutput = value;
                lastAxisName = axisData.AxisName;
            }
        }

        // Also go through virtual joysticks (which are mapped as axis and passed through the input system like everything else)
        foreach (VirtualJoystick joystick in VirtualJoysticks)
        {
            // Joysticks compete with the hardware axes on magnitude, and their name is reported as
            // the axis name to listeners.
            Vector2 current = joystick.Interpret();

            switch (VirtualJoystickAxis)
            {
                case VirtualJoystickAxis.X:
                    if (Mathf.Abs(current.x) > Mathf.Abs(axisOutput))
                    {
                        axisOutput = current.x;
                        lastAxisName = joystick.name;
                    }
                    break;
                case VirtualJoystickAxis.Y:
                    if (Mathf.Abs(current.y) > Mathf.Abs(axisOutput))
                    {
                        axisOutput = current.y;
                        lastAxisName = joystick.name;
                    }
                    break;
            }
        }

        // Values below 0.0001 in magnitude are treated as no input, so listeners only hear of an
        // axis while it is held away from rest.
        if (Mathf.Abs(axisOutput) < 0.0001f)
        {
            // No action, the axis input is too small
        }
        else
        {
            // Listeners are called every frame while the axis is off centre, not only on change.
            foreach (System.Action<string, float> listener in AxisListeners)
            {
                listener.Invoke(lastAxisName, axisOutput);
            }
        }
    }


    /// <summary>
    /// Determines if any button this input interpreter is handling has been pressed. Returns null, if no input was detected (won't return status of keys that won't fire
    /// off any event).
    /// </summary>
    /// <returns></returns>
    public string GetKeyDown()
    {
        // Check normal buttons
        foreach (KeyCode key in Buttons)
        {
            // GetKeyDown is true only on the frame the key goes down, so this path never reports a
            // held key.
            if (Input.GetKeyDown(key))
            {
                // The KeyCode name, e.g. "Alpha1", is what listeners receive as the button
                // identifier.
                return key.ToString();
            }
        }

        // Then check the buttons of this OS
        foreach (KeyCode key in Control.ForPlatform(ButtonsWin, ButtonsMac, ButtonsLinux))
        {
            if (Input.GetKeyDown(key))
            {
                return key.ToString();
            }
        }

        // Again, proceed down below to incorporate button axis
        return null;
    }


    /// <summary>
    /// Determines if any button axis this input interpreter is listening too has been passed over the threshold at any given time.
    /// Returns the name of the axis if this is the case. 
    /// </summary>
    /// <returns></returns>
    public string GetAxisDown()
    {
        foreach (AxisInterpreter buttonAxis in ButtonAxis)
        {
            // Returns the first axis past its threshold; list order decides which name wins when
            // several are pressed together.
            if (buttonAxis.IsDown())
                return buttonAxis.AxisName;
        }

        foreach (AxisInterpreter buttonAxis in Control.ForPlatform(ButtonAxisWin, ButtonAxisMac, ButtonAxisLinux))
        {
            if (buttonAxis.IsDown())
                return buttonAxis.AxisName;
        }

        // No button is being pressed
        return null;
    }


    /// <summary>
    /// This method actives or deactivates the mobile controls depending on the setting
    /// </summary>
    public void SetTouchInput(bool touch)
    {
        foreach(VirtualButton button in VirtualButtons)
        {
            // Touch controls only show when both touch input is on and this mapping is in use.
            button.gameObject.SetActive(touch && InputController.MappingNames[ID].MappingInUse);
        }
        foreach (VirtualJoystick joystick in VirtualJoysticks)
        {
            joystick.gameObject.SetActive(touch && InputController.MappingNames[ID].MappingInUse);
        }
    }
}
