/// <summary>
/// The currency a community robot is bought with.
/// </summary>
internal enum RobotShopTransactionType
{
    RPPurchase,
    GCPurchase
}
