internal abstract class ApiSession
{
}
