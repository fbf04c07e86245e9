/*
 * Tests how button presses and axis values get from player commands to listeners. The base class
 * starts a fresh player, and the constructor skips the splash and registers `pressed.Add` as a
 * button listener on the scene's controller. Most tests then drive `key`, `axis` and `wait`
 * commands and check the recorded names or the controller's `h`. The last test builds an
 * `InputInterpreter` directly to check per-OS selection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The rules of InputInterpreter, through the scene's InputController.</summary>
public class InputTests : PlayerTest
{
    /// <summary>
    /// Button listeners append names here in arrival order, and the assertions compare the whole
    /// sequence.
    /// </summary>
    readonly List<string> pressed = new List<string>();

    public InputTests()
    {
        StartGame();
        InputController.obj.ButtonListeners.Add(pressed.Add);
    }

    [Fact]
    public void KeyFiresOncePerPressAndNotAgainWhileHeld()
    {
        // Three key commands give two entries. The second follows the first with no wait, so it is
        // expected to count as the same held press, while the one after the wait is a new press.
        Run("key Space", "key Space", "wait 0.1", "key Space");
        Assert.Equal(new[] { "Space", "Space" }, pressed);
    }

    [Fact]
    public void ButtonAxisFiresPastItsThresholdOnceWhileHeld()
    {
        Run("axis DPadVertical 0.4", "wait 0.5");
        Assert.Empty(pressed);
        // 0.4 stayed below the threshold. 1 fires once despite being held for 0.5, 0 releases it,
        // and -1 fires again, so the negative direction counts too.
        Run("axis DPadVertical 1", "wait 0.5", "axis DPadVertical 0", "wait 0.1", "axis DPadVertical -1", "wait 0.5");
        Assert.Equal(new[] { "DPadVertical", "DPadVertical" }, pressed);
    }

    [Fact]
    public void StrongestAxisWinsAndTinyValuesAreNotSent()
    {
        // Both axes feed `h`, and -0.8 beats 0.3 by magnitude, so `h` takes -0.8 rather than a
        // sum.
        Run("axis Horizontal 0.3", "axis JoystickLeftHorizontal -0.8", "wait 0.1");
        Assert.Equal(-0.8f, InputController.obj.h);
        // 0.00005 is expected to be sent as exactly zero.
        Run("axis Horizontal 0.00005", "axis JoystickLeftHorizontal 0", "wait 0.1");
        Assert.Equal(0f, InputController.obj.h);
    }

    [Fact]
    public void MappingNotInUseIgnoresInput()
    {
        Run("key LeftControl", "key Mouse1", "axis TriggerLeftAxis 1", "wait 0.1");
        Assert.Empty(pressed);
    }

    [Fact]
    public void GamepadKeyOfThisOSFires()
    {
        // Reloading the scene rebuilds the controller for the new OS, so the listener must be
        // added again. Both buttons are pressed on each OS, yet only one per OS is recorded:
        // JoystickButton0 on Linux, JoystickButton16 on Mac.
        foreach (OperatingSystemFamily os in new[] { OperatingSystemFamily.Linux, OperatingSystemFamily.MacOSX })
        {
            SystemInfo.operatingSystemFamily = os;
            SceneManager.LoadScene("scene");
            Run("wait 0.1");
            InputController.obj.ButtonListeners.Add(pressed.Add);
            Run("key JoystickButton0", "wait 0.1", "key JoystickButton16", "wait 0.1");
        }
        Assert.Equal(new[] { "JoystickButton0", "JoystickButton16" }, pressed);
    }

    [Fact]
    public void ControlsOfOtherOSAreNotRead()
    {
        SystemInfo.operatingSystemFamily = OperatingSystemFamily.Windows;
        // With Windows set, the first of the three OS names is returned.
        Assert.Equal("WinStick", new Control("WinStick", "MacStick", "LinuxStick", null).GetAxis());
        float value = 0;
        // The key, trigger and stick lists each come as shared, Windows, Mac, Linux. The axis
        // listener stores the last value it receives.
        InputInterpreter interpreter = new InputInterpreter(ButtonCodes.PRIMARY_ACTION,
            new List<KeyCode>(), new List<KeyCode> { KeyCode.Q }, new List<KeyCode> { KeyCode.E }, new List<KeyCode> { KeyCode.G },
            new List<AxisInterpreter>(), new List<AxisInterpreter> { new AxisInterpreter("WinTrigger", true, 0.5f) },
            new List<AxisInterpreter> { new AxisInterpreter("MacTrigger", true, 0.5f) }, new List<AxisInterpreter> { new AxisInterpreter("LinuxTrigger", true, 0.5f) },
            new List<AxisData>(), new List<AxisData> { new AxisData("WinStick") }, new List<AxisData> { new AxisData("MacStick") }, new List<AxisData> { new AxisData("LinuxStick") },
            new List<VirtualJoystick>(), VirtualJoystickAxis.NONE, new List<VirtualButton>(),
            new List<System.Action<string>>(), new List<System.Action<string, float>> { (name, v) => value = v }, new List<ControlIndicator>());

        // Mac and Linux keys and axes at full strength yield no key, no axis press, and no value.
        Input.keysDown.UnionWith(new[] { KeyCode.E, KeyCode.G });
        Run("axis MacTrigger 1", "axis LinuxTrigger 1", "axis MacStick 1", "axis LinuxStick 1");
        interpreter.InterpretAxis();
        Assert.Null(interpreter.GetKeyDown());
        Assert.Null(interpreter.GetAxisDown());
        Assert.Equal(0f, value);

        Input.keysDown.Add(KeyCode.Q);
        // The Windows key and trigger are read, and WinStick's 0.5 reaches the listener.
        Run("axis WinTrigger 1", "axis WinStick 0.5");
        interpreter.InterpretAxis();
        Assert.Equal("Q", interpreter.GetKeyDown());
        Assert.Equal("WinTrigger", interpreter.GetAxisDown());
        Assert.Equal(0.5f, value);
    }
}
