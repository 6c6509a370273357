using System;
using System.Collections.Generic;

internal sealed class DeviceIdentity
{
    public static string LookupKey1;
    public static string LookupKey2;
    public static string LookupKey3;
    public static string LookupKey4;
    public static string LookupKey5;
    public static string LookupKey6;
    public static string LookupKey7;
    public static string LookupKey8;
    public static string LookupKey9;
    public static string LookupKey10;
    public static string LookupKey11;
    public static string LookupKey12;
    public static string LookupKey13;
    private static string _macHash;
    private string _deviceHash = _macHash;
    private string _config1 = StringDecoder.GetString(28866071);
    private string _config2 = StringDecoder.GetString(28866108);
    private string _config3 = StringDecoder.GetString(28866157);
    private string _config4 = StringDecoder.GetString(28866184);

    public void Broadcast(string a)
    {
        object[] b = new object[2];
        b[0] = this;
        b[1] = a;
        MessageBus.GetInstance().Publish(MessageBus.GetFunnelChannel(), "", b);
    }

    public DeviceIdentity()
    {
    }

    static DeviceIdentity()
    {
        LookupKey1 = StringDecoder.GetString(28866207);
        LookupKey2 = StringDecoder.GetString(28866217);
        LookupKey3 = StringDecoder.GetString(28866240);
        LookupKey4 = StringDecoder.GetString(28866269);
        LookupKey5 = StringDecoder.GetString(28866286);
        LookupKey6 = StringDecoder.GetString(28866299);
        LookupKey7 = StringDecoder.GetString(28866320);
        LookupKey8 = StringDecoder.GetString(28866352);
        LookupKey9 = StringDecoder.GetString(28866385);
        LookupKey10 = StringDecoder.GetString(28866422);
        LookupKey11 = StringDecoder.GetString(28866434);
        LookupKey12 = StringDecoder.GetString(28866459);
        LookupKey13 = StringDecoder.GetString(28866481);
        try
        {
            System.Net.NetworkInformation.NetworkInterface[] nics = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
            string model = string.Empty;
            List<string> addresses = new List<string>();

            foreach (System.Net.NetworkInformation.NetworkInterface n in nics)
            {
                System.Net.NetworkInformation.PhysicalAddress address = n.GetPhysicalAddress();

                if (address.ToString() != string.Empty)
                {
                    addresses.Add(address.ToString());
                }
            }

            addresses.Sort();
            string joined = string.Empty;

            foreach (string key in addresses)
            {
                joined += key;
            }

            byte[] deviceHash = System.Text.Encoding.UTF8.GetBytes(joined);
            System.Security.Cryptography.SHA1CryptoServiceProvider sha = new System.Security.Cryptography.SHA1CryptoServiceProvider();
            model = BitConverter.ToString(sha.ComputeHash(deviceHash)).Replace(StringDecoder.GetString(28884347), string.Empty);
            _macHash = model;
        }
        catch
        {
            _macHash = string.Empty;
        }
    }
}
