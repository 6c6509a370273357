internal enum MMode
{
}
