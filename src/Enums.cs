/// <summary>
/// Enums shared across scripts: button phases, UI colour categories, game states, sound categories
/// and virtual joystick axes.
/// </summary>
public enum ButtonState
{
    DOWN,
    SUSTAIN,
    UP
}

public enum ColorCategory
{
    BUTTON,
    BACKGROUND,
    PANEL,
    TEXT,
    TEXT_HIGHLIGHT,
    DANGER,
    INFO,
    WARNING,
    SUCCESS
}

public enum GameStates
{
    INSTRUCTIONS,
    PLAYING,
    PAUSED,
    WIN,
    GAME_OVER
}

public enum SoundCategory
{
    BEEP,
    BOOP
}

public enum VirtualJoystickAxis
{
    NONE,
    X,
    Y
}
