using PlayerIOClient;
using UnityEngine;

/// <summary>
/// Uploads a garage robot to the community shop with its name, description and thumbnail (its
/// pixels, four bytes each); answers whether the shop took it.
/// </summary>
internal sealed class UploadRobotRequest : ShopRequestBase<RobotUploadDependency, bool>, IUploadRobotRequest
{
    public UploadRobotRequest() : base("UploadRobot", ErrorCode2.GENERIC_FAIL)
    {
    }

    protected override Message BuildRequestMessage()
    {
        Color32[] pixels = parameter.thumbnail.GetPixels32();
        var bytes = new byte[pixels.Length * 4];
        for (int i = 0; i < pixels.Length; i++)
        {
            bytes[i * 4] = pixels[i].r;
            bytes[i * 4 + 1] = pixels[i].g;
            bytes[i * 4 + 2] = pixels[i].b;
            bytes[i * 4 + 3] = pixels[i].a;
        }
        return Message.Create("UploadRobot", parameter.machineId, parameter.name, parameter.description, bytes);
    }

    protected override bool Read(Message response)
    {
        return response.GetBoolean(0);
    }
}
