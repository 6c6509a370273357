/// <summary>
/// A value that writes itself to a SimpleMessageWriter and reads itself back from a
/// SimpleMessageReader in the same order.
/// </summary>
public interface UniqueSlotSerialiser
{
    void Serialise(SimpleMessageWriter output);
    void DeSerialise(SimpleMessageReader serialised);
}
