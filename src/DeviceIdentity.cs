using System;
using System.Collections.Generic;

internal sealed class DeviceIdentity
{
    public static string GameStartedStage;
    public static string LoginButtonClickedStage;
    public static string LoginSucceededStage;
    public static string EACConnectedStage;
    public static string EACValidatedStage;
    public static string LastBuildCheckedStage;
    public static string RequestingMaintenanceModeStage;
    public static string RequestingUserValidationStage;
    public static string MaintenanceModeRetrievedStage;
    public static string UserValidatedStage;
    public static string GaragesValidatedStage;
    public static string LoadingGameDataStage;
    public static string LookupKey13;
    private static string _macHash;
    private string _deviceHash = _macHash;
    private string _config1 = StringDecoder.GetString(28866071);
    private string _config2 = StringDecoder.GetString(28866108);
    private string _config3 = StringDecoder.GetString(28866157);
    private string _config4 = StringDecoder.GetString(28866184);

    public void Broadcast(string stage)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = stage;
        MessageBus.GetInstance().Publish(MessageBus.GetFunnelChannel(), "", args);
    }

    public DeviceIdentity()
    {
    }

    static DeviceIdentity()
    {
        GameStartedStage = StringDecoder.GetString(28866207);
        LoginButtonClickedStage = StringDecoder.GetString(28866217);
        LoginSucceededStage = StringDecoder.GetString(28866240);
        EACConnectedStage = StringDecoder.GetString(28866269);
        EACValidatedStage = StringDecoder.GetString(28866286);
        LastBuildCheckedStage = StringDecoder.GetString(28866299);
        RequestingMaintenanceModeStage = StringDecoder.GetString(28866320);
        RequestingUserValidationStage = StringDecoder.GetString(28866352);
        MaintenanceModeRetrievedStage = StringDecoder.GetString(28866385);
        UserValidatedStage = StringDecoder.GetString(28866422);
        GaragesValidatedStage = StringDecoder.GetString(28866434);
        LoadingGameDataStage = StringDecoder.GetString(28866459);
        LookupKey13 = StringDecoder.GetString(28866481);
        try
        {
            System.Net.NetworkInformation.NetworkInterface[] nics = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
            string hash = string.Empty;
            List<string> addresses = new List<string>();

            foreach (System.Net.NetworkInformation.NetworkInterface nic in nics)
            {
                System.Net.NetworkInformation.PhysicalAddress address = nic.GetPhysicalAddress();

                if (address.ToString() != string.Empty)
                {
                    addresses.Add(address.ToString());
                }
            }

            addresses.Sort();
            string joined = string.Empty;

            foreach (string mac in addresses)
            {
                joined += mac;
            }

            byte[] joinedBytes = System.Text.Encoding.UTF8.GetBytes(joined);
            System.Security.Cryptography.SHA1CryptoServiceProvider sha = new System.Security.Cryptography.SHA1CryptoServiceProvider();
            hash = BitConverter.ToString(sha.ComputeHash(joinedBytes)).Replace(StringDecoder.GetString(28884347), string.Empty);
            _macHash = hash;
        }
        catch
        {
            _macHash = string.Empty;
        }
    }
}
