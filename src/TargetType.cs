/// <summary>
/// The kinds of thing a shot or an effect can target.
/// </summary>
internal enum TargetType
{
    Player,
    BUILD,
    FusionShield,
    FusionTower
}
