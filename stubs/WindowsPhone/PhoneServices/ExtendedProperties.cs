// Stand-in for Windows Phone 7: Microsoft.Phone.Info DeviceExtendedProperties and UserExtendedProperties (fixed plain values).
using System.Collections.Generic;

namespace Microsoft.Phone.Info
{
    public static class DeviceExtendedProperties
    {
        /// <summary>
        /// Fixed values, the same on every run, where a phone reports its own device;
        /// UserExtendedProperties below likewise gives one fixed ANID.
        /// </summary>
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>
        {
            { "DeviceManufacturer", "Stand-in" },
            { "DeviceName", "Phone" },
            { "DeviceUniqueId", new byte[] { 0x1F, 0x2E, 0x3D, 0x4C, 0x5B, 0x6A, 0x79, 0x88, 0x97, 0xA6, 0xB5, 0xC4, 0xD3, 0xE2, 0xF1, 0x10, 0x21, 0x32, 0x43, 0x54 } },
            { "DeviceFirmwareVersion", "7.10.7720.68" },
            { "DeviceHardwareVersion", "1.0" },
            { "DeviceTotalMemory", 536870912L },
        };

        public static object GetValue(string propertyName) => values[propertyName];
        public static bool TryGetValue(string propertyName, out object propertyValue) => values.TryGetValue(propertyName, out propertyValue);
    }

    public static class UserExtendedProperties
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>
        {
            { "ANID", "A=0123456789ABCDEF0123456789ABCDEF&E=000&W=1" },
        };

        public static object GetValue(string propertyName) => values[propertyName];
        public static bool TryGetValue(string propertyName, out object propertyValue) => values.TryGetValue(propertyName, out propertyValue);
    }
}
