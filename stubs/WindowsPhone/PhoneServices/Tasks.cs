// Stand-in for Windows Phone 7: Microsoft.Phone.Tasks launchers (Show() prints what would open).
using System;

namespace Microsoft.Phone.Tasks
{
    public enum MarketplaceContentType { Applications = 1, Music = 2 }

    public sealed class MarketplaceReviewTask
    {
        /// <summary>
        /// Only prints a line; on a phone, each Show here opens another app instead.
        /// </summary>
        public void Show() => Console.WriteLine("[Task] Marketplace review of this app");
    }

    public sealed class MarketplaceDetailTask
    {
        public string ContentIdentifier { get; set; }
        public MarketplaceContentType ContentType { get; set; }
        public void Show() => Console.WriteLine("[Task] Marketplace detail: " + ContentType + " " + (ContentIdentifier ?? "(this app)"));
    }

    public sealed class WebBrowserTask
    {
        public Uri Uri { get; set; }
        public void Show() => Console.WriteLine("[Task] Web browser: " + Uri);
    }

    public sealed class MediaPlayerLauncher
    {
        public Uri Media { get; set; }
        public void Show() => Console.WriteLine("[Task] Media player: " + Media);
    }
}
