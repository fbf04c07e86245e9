using System.Collections.Generic;
using Xunit;

/// <summary>The rules of InputInterpreter, through the scene's InputController.</summary>
public class InputTests : PlayerTest
{
    readonly List<string> pressed = new List<string>();

    public InputTests()
    {
        StartGame();
        InputController.obj.ButtonListeners.Add(pressed.Add);
    }

    [Fact]
    public void KeyFiresOncePerPressAndNotAgainWhileHeld()
    {
        Run("key Space", "key Space", "wait 0.1", "key Space");
        Assert.Equal(new[] { "Space", "Space" }, pressed);
    }

    [Fact]
    public void ButtonAxisFiresPastItsThresholdOnceWhileHeld()
    {
        Run("axis DPadVertical 0.4", "wait 0.5");
        Assert.Empty(pressed);
        Run("axis DPadVertical 1", "wait 0.5", "axis DPadVertical 0", "wait 0.1", "axis DPadVertical -1", "wait 0.5");
        Assert.Equal(new[] { "DPadVertical", "DPadVertical" }, pressed);
    }

    [Fact]
    public void StrongestAxisWinsAndTinyValuesAreNotSent()
    {
        Run("axis Horizontal 0.3", "axis JoystickLeftHorizontal -0.8", "wait 0.1");
        Assert.Equal(-0.8f, InputController.obj.h);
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
    public void GamepadKeyGivenForLinuxFires()
    {
        Run("key JoystickButton0");
        Assert.Equal(new[] { "JoystickButton0" }, pressed);
    }
}
