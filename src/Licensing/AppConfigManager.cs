/*
 * Fetches per-product OEM settings and announcements from the remote service and keeps them in
 * static collections that the rest of the application reads. Initialize clears the settings cache,
 * sets ServerSettings to the remote location and calls RefreshOem. RefreshOem loads settings first
 * and announcements second, because the announcement link is read from the freshly loaded settings
 * through GetOEM. LoadOemSettings merges key/value pairs into OemSettingsCache under lower-cased
 * keys, rebuilds the ad list and sets the WeiXin spread flag. LoadAnnounces splits the fetched
 * list into pop-up and ordinary items. All of this state is static and shared, with no locking.
 */
using PrinoVio;
using PrinoVio.APISdk.EnumData;
using PrinoVio.APISdk.Model.UCenterOutput;
using PrinoVio.APISdk.ServiceAPI;
using PrinoVio.APISdk.Utils;
using PrinoVio.Enumeration;
using PrinoVio.Service;
using System;
using System.Collections.Generic;

namespace Licensing
{
    internal static class AppConfigManager
    {
        // Fields
        private const string OemAdKeyPrefix = "oemad";
        /// <summary>
        /// LoadOemSettings stores keys lower-cased and GetOEM lower-cases its lookup key, so
        /// lookups ignore case. Entries are only added or overwritten on reload. They are never
        /// removed, except when Initialize replaces the whole dictionary.
        /// </summary>
        public static Dictionary<string, string> OemSettingsCache = new Dictionary<string, string>();
        /// <summary>
        /// Rebuilt on every successful settings load. Each entry's AdLocation is "1" or "2", after
        /// the oemad1 or oemad2 group it came from.
        /// </summary>
        public static List<AdInfo> AdItems = new List<AdInfo>();
        /// <summary>
        /// LoadAnnounces replaces this list instead of clearing it, so a reader that holds the old
        /// list keeps its contents unchanged.
        /// </summary>
        public static List<AnnounceItem> Announcements = new List<AnnounceItem>();
        /// <summary>
        /// Holds only items whose isPop is "1"; every other item goes to Announcements.
        /// </summary>
        public static List<AnnounceItem> PopAnnouncements = new List<AnnounceItem>();
        /// <summary>
        /// Starts as true and turns false only when the modulecontrol group holds enablewx equal to
        /// "0". A load without that key leaves the last value in place.
        /// </summary>
        private static bool enableWeiXinSpread = true;
        private const string ModuleControlKey = "modulecontrol";
        private const string EnableWeiXinKey = "enablewx";

        // Properties
        public static bool EnableWeiXinSpread
        {
            get
            {
                return enableWeiXinSpread;
            }
        }

        // Methods
        public static void RefreshOem(int softId, string oemCode, string settingKey)
        {
            // Settings must load before announcements, because the link comes from the cache. If
            // there is no announcelink key, GetOEM returns null and that null is passed on.
            LoadOemSettings(softId, oemCode, settingKey);
            LoadAnnounces(GetOEM("announcelink"));
        }

        public static void Reset()
        {
        }

        public static void Initialize(int softId, string settingKey, string oemCode)
        {
            // Replacing the dictionary discards settings left from any earlier product or OEM code
            // before LoadOemSettings merges new ones.
            OemSettingsCache = new Dictionary<string, string>();
            ServerSettings.CurrentLocation = EnumerationServerLoc.Remote;
            RefreshOem(softId, oemCode, settingKey);
        }

        /// <summary>
        /// dictOemSetting maps a group name to its key/value pairs. The group named by softId's
        /// decimal string is merged first and the settingKey group second, so the settingKey group
        /// wins on a shared key: with softId 12, if groups "12" and "abc" both hold "Title", abc's
        /// value is kept. Any exception is swallowed, which keeps whatever had been written up to
        /// that point.
        /// </summary>
        public static void LoadOemSettings(int softId, string oemCode, string settingKey)
        {
            try
            {
                OutputForOem outputForOem = null;
                try
                {
                    // If this call throws, SetAPIDomin(false) switches the API domain and
                    // outputForOem stays null, which the next check turns into a second attempt.
                    outputForOem = OemUtil.GetOemInfo(oemCode, softId);
                }
                catch (Exception)
                {
                    PublicConst.SetAPIDomin(false);
                }
                // One retry, after SetAPIDomin(false), follows a null result or a client-side
                // request-exception, not-found, timeout or deserialize code. Other failure codes
                // are not retried.
                if ((outputForOem == null) || (((outputForOem.ExcuteCode == Enum_ExcuteCode.Fail_Client_RequestAPIException) || (outputForOem.ExcuteCode == Enum_ExcuteCode.Fail_Client_RequestAPINotFound)) || (outputForOem.ExcuteCode == Enum_ExcuteCode.Fail_Client_RequestAPITimeOut)) || (outputForOem.ExcuteCode == Enum_ExcuteCode.Fail_Inner_DeSerializeError))
                {
                    PublicConst.SetAPIDomin(false);
                    outputForOem = OemUtil.GetOemInfo(oemCode, softId);
                }
                // Nothing below runs unless the final attempt succeeded. On failure the cache, the
                // ad list and the flag keep their previous values.
                if (outputForOem.ExcuteCode == Enum_ExcuteCode.Success)
                {
                    if (outputForOem.dictOemSetting.ContainsKey(softId.ToString()))
                    {
                        if (OemSettingsCache == null)
                        {
                            OemSettingsCache = new Dictionary<string, string>();
                        }
                        foreach (string key in outputForOem.dictOemSetting[softId.ToString()].Keys)
                        {
                            OemSettingsCache[key.ToLower()] = outputForOem.dictOemSetting[softId.ToString()][key];
                        }
                    }
                    if (outputForOem.dictOemSetting.ContainsKey(settingKey))
                    {
                        if (OemSettingsCache == null)
                        {
                            OemSettingsCache = new Dictionary<string, string>();
                        }
                        foreach (string key in outputForOem.dictOemSetting[settingKey].Keys)
                        {
                            OemSettingsCache[key.ToLower()] = outputForOem.dictOemSetting[settingKey][key];
                        }
                    }
                    AdItems.Clear();
                    // Only two ad groups are read: oemad1 and oemad2, built from the prefix and
                    // the loop counter. Each title in a group becomes one AdInfo, whose Url is
                    // that title's value.
                    for (int i = 1; i <= 2; i++)
                    {
                        string adKey = string.Format("{0}{1}", OemAdKeyPrefix, i);
                        if ((outputForOem.dictOemSetting.ContainsKey(adKey) && (outputForOem.dictOemSetting[adKey] != null)) && (outputForOem.dictOemSetting[adKey].Count > 0))
                        {
                            foreach (string title in outputForOem.dictOemSetting[adKey].Keys)
                            {
                                AdItems.Add(new AdInfo { Title = title, Url = outputForOem.dictOemSetting[adKey][title], AdLocation = i.ToString() });
                            }
                        }
                    }
                    if ((outputForOem.dictOemSetting.ContainsKey(ModuleControlKey) && (outputForOem.dictOemSetting[ModuleControlKey] != null)) && (outputForOem.dictOemSetting[ModuleControlKey].Count > 0))
                    {
                        foreach (string key in outputForOem.dictOemSetting[ModuleControlKey].Keys)
                        {
                            // Any enablewx value other than "0", including an empty string, turns
                            // the flag on.
                            if (key == EnableWeiXinKey)
                            {
                                enableWeiXinSpread = outputForOem.dictOemSetting[ModuleControlKey][EnableWeiXinKey] != "0";
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fetches announcements from announceLink and splits them by isPop. On a non-success code
        /// both lists stay as they were. On success with a null or empty list, both lists become
        /// empty.
        /// </summary>
        public static void LoadAnnounces(string announceLink)
        {
            OutputForAnnounce announce = AnnounceUtil.GetAnnounce(announceLink);
            if (announce.ExcuteCode == Enum_ExcuteCode.Success)
            {
                Announcements = new List<AnnounceItem>();
                PopAnnouncements = new List<AnnounceItem>();
                if ((announce.AnnounceList != null) && (announce.AnnounceList.Count > 0))
                {
                    foreach (AnnounceItem item in announce.AnnounceList)
                    {
                        if (item.isPop == "1")
                        {
                            PopAnnouncements.Add(item);
                        }
                        else
                        {
                            Announcements.Add(item);
                        }
                    }
                }
            }
        }

        public static string GetOEM(string key)
        {
            // Lower-casing matches the keys written by LoadOemSettings, so GetOEM("AnnounceLink")
            // finds "announcelink". A null key throws here.
            string lowerKey = key.ToLower();
            if ((OemSettingsCache != null) && OemSettingsCache.ContainsKey(lowerKey))
            {
                return OemSettingsCache[lowerKey];
            }
            // Null, not an empty string, marks a missing key or a null cache.
            return null;
        }
    }
}
