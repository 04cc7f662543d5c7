// Stand-in for Windows Phone 7: Microsoft.Phone.Marketplace.LicenseInformation (the app runs as a trial).
namespace Microsoft.Phone.Marketplace
{
    public sealed class LicenseInformation
    {
        private static bool trial = true;

        public bool IsTrial() => trial;

        // For tests only: the phone never calls it.
        public static void SetIsTrialForTests(bool isTrial) => trial = isTrial;
    }
}
