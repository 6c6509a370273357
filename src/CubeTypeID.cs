internal enum CubeTypeID : uint
{
}
