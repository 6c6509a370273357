internal interface IInputComponent
{
}
