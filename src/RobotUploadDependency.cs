using UnityEngine;

/// <summary>
/// A robot to upload to the community shop: the garage robot's id, its name and description in
/// the shop, and its thumbnail.
/// </summary>
internal sealed class RobotUploadDependency
{
    public readonly uint machineId;
    public readonly string name;
    public readonly string description;
    public readonly Texture2D thumbnail;

    public RobotUploadDependency(uint machineId, string name, string description, Texture2D thumbnail)
    {
        this.machineId = machineId;
        this.name = name;
        this.description = description;
        this.thumbnail = thumbnail;
    }
}
