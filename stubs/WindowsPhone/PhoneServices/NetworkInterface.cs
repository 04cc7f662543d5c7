// Stand-in for Windows Phone 7: Microsoft.Phone.Net.NetworkInformation.NetworkInterface (available unless the phone turns it off).
namespace Microsoft.Phone.Net.NetworkInformation
{
    public class NetworkInterface
    {
        // The phone's `network on|off`.
        public static bool Available = true;

        public static bool GetIsNetworkAvailable() => Available;
    }
}
