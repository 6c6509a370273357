/// <summary>
/// The graphical effects of overclocked weapons.
/// </summary>
internal abstract class OverclockerGraphicalEffects
{
}
