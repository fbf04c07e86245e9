using UnityEngine;

/// <summary>
/// A control object as defined by Unity's input mapper tool. It is independent of the normal Unity Input mapper as
/// this one allows for multiple mappings for multiple platforms simultaneously - only one will execute on one platform - and can forward all kinds of custom input to the
/// matching action
/// </summary>
public class Control
{
    /// <summary>
    /// If this Control handles with axis. This is the name of the axis in the Unity 
    /// mapper tool that we should respond to.
    /// This is also the name of the axis used in the global input map
    /// </summary>
    public string AxisName = string.Empty;

    // Some control settings are OS specific. If we can't find a AxisName or KeyCode under general parameters, we look under OS specific axis and input codes
    // so these values can be overwritten.
    public string AxisNameWin;
    public string AxisNameMac;
    public string AxisNameLinux;

    /// <summary>
    /// If this Control handles keys. This is the key that triggers this control.
    /// </summary>
    public KeyCode KeyCode = KeyCode.Help;

    // Look above
    public KeyCode KeyCodeWin;
    public KeyCode KeyCodeMac;
    public KeyCode KeyCodeLinux;

    /// <summary>
    /// Constructs a Control object based on the mapper's axis name
    /// </summary>
    /// <param name="axisName">The name of the axis mapping to use</param>
    public Control(string axisName, ControlIndicator indicator)
    {
        this.AxisName = axisName;
        Indicator = indicator;
    }

    // Look above
    public Control(string axisNameWin, string axisNameMac, string axisNameLinux, ControlIndicator indicator)
    {
        this.AxisNameWin = axisNameWin;
        this.AxisNameMac = axisNameMac;
        this.AxisNameLinux = axisNameLinux;
        Indicator = indicator;
    }

    /// <summary>
    /// Constructs a Control object based on a KeyCode
    /// </summary>
    /// <param name="keyCode">KeyCode that triggers this control</param>
    public Control(KeyCode keyCode, ControlIndicator indicator)
    {
        KeyCode = keyCode;
        Indicator = indicator;
    }

    // Look above
    public Control(KeyCode keyCodeWin, KeyCode keyCodeMac, KeyCode keyCodeLinux, ControlIndicator indicator)
    {
        KeyCodeWin = keyCodeWin;
        KeyCodeMac = keyCodeMac;
        KeyCodeLinux = keyCodeLinux;
        Indicator = indicator;
    }

    /// <summary>
    /// This is an indicator for this control. An indicator is a UI Element that tiggers some action when the control is touched and is (mostly) used
    /// as a visual indicator for on-screen connected controls like the virtual joystick (which is current the only implementation)
    /// </summary>
    public ControlIndicator Indicator;

    /// <summary>
    /// Retrieves the AxisName, depending on the platform
    /// </summary>
    public string GetAxis()
    {
        // A null AxisName is not equal to string.Empty, so it would be returned as is rather than
        // falling through.
        if (AxisName != string.Empty)
        {
            return AxisName;
        }

        // Reached only when the general axis name is empty.
        return ForPlatform(AxisNameWin, AxisNameMac, AxisNameLinux);
    }

    /// <summary>
    /// Retrieves the KeyCode, depending on the platform
    /// </summary>
    /// <returns></returns>
    public KeyCode GetKey()
    {
        // KeyCode.Help acts as the marker for "no general key set", so a control truly bound to
        // Help falls through to the OS-specific key.
        if (KeyCode != KeyCode.Help)
        {
            return KeyCode;
        }

        // The OS-specific key fields default to KeyCode.None when not set by a constructor.
        return ForPlatform(KeyCodeWin, KeyCodeMac, KeyCodeLinux);
    }

    /// <summary>
    /// Picks the value of the OS the game runs on; any OS other than Windows and Mac takes the Linux one
    /// </summary>
    public static T ForPlatform<T>(T win, T mac, T linux)
    {
        switch (SystemInfo.operatingSystemFamily)
        {
            case OperatingSystemFamily.Windows:
                return win;
            case OperatingSystemFamily.MacOSX:
                return mac;
            default:
                return linux;
        }
    }
}
