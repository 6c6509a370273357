public enum MMode
{
}
