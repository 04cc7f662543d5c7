/*
 * Reads device, user and assembly details on demand and caches each one in a static field. Device
 * values come from DeviceExtendedProperties, the anonymous user id from UserExtendedProperties,
 * and the product name and versions from the executing assembly. Each getter treats its field's
 * initial value (an empty string, zero or null) as "not loaded yet". A lookup that finds nothing
 * leaves that default in place, and the lookup is tried again on the next read, so a value is only
 * fixed once a non-default result has been found.
 */
using System;
using System.Reflection;
using System.Text;
using Microsoft.Phone.Info;

namespace Blackboard_Calculator_WP7.BusinessLogic
{
    /// <summary>
    /// Get device Information such device manufacturer, device hardware version, etc
    /// </summary>
    public static class ExtendedPropertyHelper
    {
        #region private fields
        /// <summary>
        /// The anonymous id is the 32 characters that start at index 2 of the raw ANID value; see
        /// WindowsLiveAnonymousID.
        /// </summary>
        private static readonly int ANIDLength = 32;
        private static readonly int ANIDOffset = 2;

        /// <summary>
        /// Cache fields. String.Empty, 0 and null mean "not loaded", so a property whose real value
        /// equals one of these defaults is looked up again on every read.
        /// </summary>
        private static string deviceManufacturer = String.Empty;
        private static string deviceName = String.Empty;
        private static string deviceUniqueID = String.Empty;
        private static string deviceFirmwareVersion = String.Empty;
        private static string deviceHardwareVersion = String.Empty;
        private static long deviceTotalMemory = 0;
        private static string windowsLiveAnonymousID = String.Empty;
        private static string applicationName = String.Empty;
        private static string fileVersion = String.Empty;
        private static Version assemblyVersion = null;
        #endregion

        #region public getters
        public static string DeviceManufacturer
        {
            get
            {
                object value;

                // The property is queried only while the cache is empty. If TryGetValue finds no
                // entry, the getter returns String.Empty. DeviceName, DeviceFirmwareVersion and
                // DeviceHardwareVersion follow the same pattern.
                if (String.IsNullOrEmpty(deviceManufacturer))
                {
                    if (DeviceExtendedProperties.TryGetValue("DeviceManufacturer", out value))
                    {
                        deviceManufacturer = (value.ToString());
                    }
                }

                return deviceManufacturer;
            }
        }

        public static string DeviceName
        {
            get
            {
                object value;

                if (String.IsNullOrEmpty(deviceName))
                {
                    if (DeviceExtendedProperties.TryGetValue("DeviceName", out value))
                    {
                        deviceName = (value.ToString());
                    }
                }

                return deviceName;
            }
        }

        public static string DeviceUniqueID
        {
            get
            {
                if (String.IsNullOrEmpty(deviceUniqueID))
                {
                    // Each byte becomes two uppercase hex digits ("X2"), so 0x0A gives "0A". The
                    // initial capacity of 40 fits 20 bytes, and the builder grows for longer ids.
                    StringBuilder uniqueID = new StringBuilder(40);
                    byte[] uniqueIDBytes;
                    object value;

                    if (DeviceExtendedProperties.TryGetValue("DeviceUniqueId", out value))
                    {
                        // The hex string is built and cached only when the entry exists; otherwise
                        // the getter returns String.Empty and tries again next time.
                        uniqueIDBytes = (byte[])value;

                        foreach (byte hex in uniqueIDBytes)
                        {
                            uniqueID.Append(hex.ToString("X2"));
                        }

                        deviceUniqueID = (uniqueID.ToString());
                    }
                }

                return deviceUniqueID;
            }
        }

        public static string DeviceFirmwareVersion
        {
            get
            {
                object value;

                if (String.IsNullOrEmpty(deviceFirmwareVersion))
                {
                    if (DeviceExtendedProperties.TryGetValue("DeviceFirmwareVersion", out value))
                    {
                        deviceFirmwareVersion = (value.ToString());
                    }
                }

                return deviceFirmwareVersion;
            }
        }

        public static string DeviceHardwareVersion
        {
            get
            {
                object value;

                if (String.IsNullOrEmpty(deviceHardwareVersion))
                {
                    if (DeviceExtendedProperties.TryGetValue("DeviceHardwareVersion", out value))
                    {
                        deviceHardwareVersion = (value.ToString());
                    }
                }

                return deviceHardwareVersion;
            }
        }

        public static long DeviceTotalMemory
        {
            get
            {
                object value;

                // Zero is the "not loaded" marker here. Convert.ToInt64 turns the boxed property
                // value into a long.
                if (deviceTotalMemory == 0)
                {
                    if (DeviceExtendedProperties.TryGetValue("DeviceTotalMemory", out value))
                    {
                        deviceTotalMemory = Convert.ToInt64(value);
                    }
                }

                return deviceTotalMemory;
            }
        }

        public static string WindowsLiveAnonymousID
        {
            get
            {
                object value;

                if (String.IsNullOrEmpty(windowsLiveAnonymousID))
                {
                    if (UserExtendedProperties.TryGetValue("ANID", out value))
                    {
                        if (value != null)
                        {
                            // The raw value must hold at least 34 characters (32 + 2). A
                            // 40-character value yields the characters at indexes 2 to 33.
                            // Anything shorter, or a null value, leaves the cache empty.
                            if (value.ToString().Length >= ANIDLength + ANIDOffset)
                            {
                                windowsLiveAnonymousID = value.ToString().Substring(ANIDOffset, ANIDLength);
                            }
                        }
                    }
                }

                return windowsLiveAnonymousID;
            }
        }

        public static string ApplicationName
        {
            get
            {
                if (String.IsNullOrEmpty(applicationName))
                {
                    // Takes the first AssemblyProductAttribute declared on the executing assembly,
                    // which is the assembly containing this class.
                    AssemblyProductAttribute productAttribute = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0] as AssemblyProductAttribute;
                    if (productAttribute != null)
                    {
                        applicationName = (productAttribute.Product);
                    }
                }
                return applicationName;
            }
        }

        public static string FileVersion
        {
            get
            {
                if (String.IsNullOrEmpty(fileVersion))
                {
                    object[] fileVersionAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);
                    // Because of this length check, an assembly without an
                    // AssemblyFileVersionAttribute yields String.Empty.
                    if (fileVersionAttributes.Length > 0)
                    {
                        AssemblyFileVersionAttribute fileVersionAttribute = fileVersionAttributes[0] as AssemblyFileVersionAttribute;
                        if (fileVersionAttribute != null)
                        {
                            fileVersion = (fileVersionAttribute.Version);
                        }
                    }
                }
                return fileVersion;
            }
        }

        public static Version AssemblyVersion
        {
            get
            {
                if (assemblyVersion == null)
                {
                    // The version is parsed out of the assembly's full display name through
                    // AssemblyName, not read from an attribute. Null marks it as not loaded.
                    string fullAssemblyName = Assembly.GetExecutingAssembly().FullName;
                    assemblyVersion = new AssemblyName(fullAssemblyName).Version;
                }
                return assemblyVersion;
            }
        }
        #endregion
    }
}
