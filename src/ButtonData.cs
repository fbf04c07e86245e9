/*
 * Holds string identifiers for input buttons and axes, plus two small data holders. The constants
 * fall into groups: physical mouse and keyboard buttons, keyboard and mouse axes, gamepad axes,
 * and on-screen virtual buttons, with CATCH_ALL as its own entry. AxisData pairs an axis name with
 * a multiplier, and ButtonData records a mapping name, a button name and whether that mapping is
 * in use. Callers pass these strings to Unity's input calls. For example, SplashController passes
 * MOUSE_LEFT and MOUSE_RIGHT to Input.GetButtonDown, so those values must match button names
 * defined in the input settings.
 */
using UnityEngine;

public static class ButtonCodes
{
    public const string MOUSE_LEFT = "LMB";
    public const string MOUSE_RIGHT = "RMB";
    public const string MOUSE_MIDDLE = "MMB";

    public const string SPACE = "SpaceButton";
    public const string MOUSE_SCROLL = "MouseScroll";

    public const string NUMBER_1 = "Number1";
    public const string NUMBER_2 = "Number2";
    public const string NUMBER_3 = "Number3";
    public const string NUMBER_4 = "Number4";

    //axes
    public const string HORIZONTAL = "Horizontal";
    public const string VERTICAL = "Vertical";
    public const string MOUSE_HORIZONTAL = "MouseHorizontal";
    public const string MOUSE_VERTICAL = "MouseVertical";

    //gamepad axes
    public const string JOYSTICK_LEFT_HORIZONTAL = "JoystickLeftHorizontal";
    public const string JOYSTICK_LEFT_VERTICAL = "JoystickLeftVertical";
    public const string JOYSTICK_RIGHT_HORIZONTAL = "JoystickRightHorizontal";
    public const string JOYSTICK_RIGHT_VERTICAL = "JoystickRightVertical";
    public const string DPAD_HORIZONTAL = "DPadHorizontal";
    public const string DPAD_VERTICAL = "DPadVertical";
    public const string TRIGGER_LEFT_AXIS = "TriggerLeftAxis";
    public const string TRIGGER_RIGHT_AXIS = "TriggerRightAxis";

    //virtual buttons
    public const string PRIMARY_ACTION = "PRIMARY";
    public const string SECONDARY_ACTION = "SECONDARY";
    public const string TERTIARY_ACTION = "TERTIARY";
    public const string QUATERNARY_ACTION = "QUATERNARY";

    public const string SELECT_1 = "SELECT_1";
    public const string SELECT_2 = "SELECT_2";
    public const string SELECT_3 = "SELECT_3";
    public const string SELECT_4 = "SELECT_4";

    public const string TRIGGER_LEFT = "TRIGGER_LEFT";
    public const string TRIGGER_RIGHT = "TRIGGER_RIGHT";
    public const string SHOULDER_LEFT = "SHOULDER_LEFT";
    public const string SHOULDER_RIGHT = "SHOULDER_RIGHT";

    public const string CATCH_ALL = "CATCH_ALL";
}
public class AxisData
{

    public string AxisName;
    /// <summary>
    /// Factor stored alongside the axis name; the one-argument constructor sets it to 1.
    /// </summary>
    public float MultiplyFactor;

    /// <summary>
    /// Defaults MultiplyFactor to 1, the neutral value for a multiplier.
    /// </summary>
    public AxisData(string axisName)
    {
        this.AxisName = axisName;
        this.MultiplyFactor = 1;
    }
    public AxisData(string axisName, float multiplyFactor)
    {
        this.AxisName = axisName;
        this.MultiplyFactor = multiplyFactor;
    }

}
public class ButtonData
{
    /// <summary>
    /// The false default is always overwritten by the constructor, since it is the only one.
    /// </summary>
    public bool MappingInUse = false;
    public string MappingName;
    public string ButtonName;

    public ButtonData(bool mappingInUse, string mappingName, string buttonName)
    {
        MappingInUse = mappingInUse;
        MappingName = mappingName;
        ButtonName = buttonName;
    }
}
