/// <summary>
/// The screens of the GUI that the screen manager opens and closes.
/// </summary>
internal enum GuiScreens
{
    None,
    TopBar,
    Garage,
    BuildMode,
    PaintColorSelector,
    RobotShop,
    Social,
    Chat,
    Info,
    BattleCountdown,
    PracticeMode,
    PauseMenu,
    EnterPlanetDialogue,
    BattleStatsScreen
}
