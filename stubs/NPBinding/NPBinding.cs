// Stand-in for the NPBinding native-plugin SDK: network connectivity asks .NET whether a
// network is up.
using System.Net.NetworkInformation;

public static class NPBinding
{
    public static readonly NetworkConnectivity NetworkConnectivity = new NetworkConnectivity();
}

public class NetworkConnectivity
{
    /// <summary>Set by Initialise; a test may set it to stand for a phone with or without a network.</summary>
    public bool IsConnected { get; set; }

    public void Initialise() { IsConnected = NetworkInterface.GetIsNetworkAvailable(); }
}
