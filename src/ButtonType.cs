/// <summary>
/// The buttons a dialog reports through its signal chain.
/// </summary>
internal enum ButtonType
{
    QuitGame,
    Purchase,
    Confirm,
    Cancel,
    FromGarageToShop
}
