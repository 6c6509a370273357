namespace Mothership
{
    /// <summary>
    /// The steps the garage takes to bring its slider up to date.
    /// </summary>
    internal enum SliderStage
    {
        SlideFgStart,
        SlideFgWait,
        SlideDone
    }
}
