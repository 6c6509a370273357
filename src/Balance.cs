internal sealed class Balance
{
}
