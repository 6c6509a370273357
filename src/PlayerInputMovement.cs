using System.IO;

/// <summary>
/// The movement part of the player's input as sent: both axes, the two movement buttons and the
/// action flag.
/// </summary>
internal sealed class PlayerInputMovement
{
    private readonly float _horizontal;
    private readonly float _vertical;
    private readonly bool _firstButton;
    private readonly bool _secondButton;
    private readonly bool _action;

    public PlayerInputMovement(float horizontal, float vertical, bool firstButton, bool secondButton, bool action)
    {
        _horizontal = horizontal;
        _vertical = vertical;
        _firstButton = firstButton;
        _secondButton = secondButton;
        _action = action;
    }

    public PlayerInputMovement(BinaryReader reader)
        : this(reader.ReadSingle(), reader.ReadSingle(), reader.ReadBoolean(), reader.ReadBoolean(), reader.ReadBoolean())
    {
    }

    public float Horizontal
    {
        get { return _horizontal; }
    }

    public float Vertical
    {
        get { return _vertical; }
    }

    public bool FirstButton
    {
        get { return _firstButton; }
    }

    public bool SecondButton
    {
        get { return _secondButton; }
    }

    public void Write(BinaryWriter writer)
    {
        writer.Write(_horizontal);
        writer.Write(_vertical);
        writer.Write(_firstButton);
        writer.Write(_secondButton);
        writer.Write(_action);
    }
}
