namespace Mothership.Garage.Thumbnail
{
    /// <summary>
    /// What a thumbnail shows: a shop robot.
    /// </summary>
    internal enum ThumbnailType
    {
        Shop
    }
}
