/// <summary>
/// The battle's pause menu.
/// </summary>
internal interface IPauseMenuController
{
}
