namespace Mothership
{
    /// <summary>
    /// What the garage screen asks of its robots: select a bay, rename the current robot.
    /// </summary>
    internal interface IGarageCommands
    {
        void SelectGarage(uint garageSlot);

        void RenameRobot(string robotName);
    }
}
