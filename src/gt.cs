internal enum gt
{
}
