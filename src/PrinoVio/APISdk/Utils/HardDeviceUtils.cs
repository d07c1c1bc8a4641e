/*
 * Builds a device code from the first physical-media serial number that WMI reports through
 * Win32_PhysicalMedia. GetDeviceCode just returns GetHDSerial's result. That result is an empty
 * string when the query throws or when no entry has a SerialNumber.
 */
using System;
using System.Management;

namespace PrinoVio.APISdk.Utils{
    public class HardDeviceUtils{
        #region Private function

        /// <summary>
        ///     硬盘序列号
        /// </summary>
        /// <returns></returns>
        private static string GetHDSerial(){
            string result = "";
            try{
                // Entries are visited in the order WMI returns them. The loop stops at the first
                // non-null SerialNumber and trims surrounding spaces from it; entries whose serial
                // is null are skipped.
                using (ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMedia"))
                {
                    ManagementObjectCollection managementObjectCollection = managementObjectSearcher.Get();
                    if (managementObjectCollection != null)
                    {
                        using (ManagementObjectCollection.ManagementObjectEnumerator enumerator = managementObjectCollection.GetEnumerator())
                        {
                            while (enumerator.MoveNext())
                            {
                                ManagementObject managementObject = (ManagementObject) enumerator.Current;
                                if (managementObject["SerialNumber"] != null)
                                {
                                    result = managementObject["SerialNumber"].ToString().Trim();
                                    managementObjectSearcher.Dispose();
                                    managementObjectCollection.Dispose();
                                    break;
                                }
                            }
                        }
                    }
                }

                return result;
            }
            catch (Exception){
                // Any exception, such as WMI being unavailable, gives an empty string instead of
                // propagating.
                result = "";
            }
            return result;
        }

        #endregion Private function

        #region Public function

        /// <summary>
        ///     获得硬盘序列号
        /// </summary>
        /// <returns></returns>
        public static string GetDeviceCode(){
            return GetHDSerial();
        }

        #endregion Public function
    }
}
