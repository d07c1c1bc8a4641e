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
        public static Dictionary<string, string> OemSettingsCache = new Dictionary<string, string>();
        public static List<AdInfo> AdItems = new List<AdInfo>();
        public static List<AnnounceItem> Announcements = new List<AnnounceItem>();
        public static List<AnnounceItem> PopAnnouncements = new List<AnnounceItem>();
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
            LoadOemSettings(softId, oemCode, settingKey);
            LoadAnnounces(GetOEM("announcelink"));
        }

        public static void Reset()
        {
        }

        public static void Initialize(int softId, string settingKey, string oemCode)
        {
            OemSettingsCache = new Dictionary<string, string>();
            ServerSettings.CurrentLocation = EnumerationServerLoc.Remote;
            RefreshOem(softId, oemCode, settingKey);
        }

        public static void LoadOemSettings(int softId, string oemCode, string settingKey)
        {
            try
            {
                OutputForOem outputForOem = null;
                try
                {
                    outputForOem = OemUtil.GetOemInfo(oemCode, softId);
                }
                catch (Exception)
                {
                    PublicConst.SetAPIDomin(false);
                }
                if ((outputForOem == null) || (((outputForOem.ExcuteCode == Enum_ExcuteCode.Fail_Client_RequestAPIException) || (outputForOem.ExcuteCode == Enum_ExcuteCode.Fail_Client_RequestAPINotFound)) || (outputForOem.ExcuteCode == Enum_ExcuteCode.Fail_Client_RequestAPITimeOut)) || (outputForOem.ExcuteCode == Enum_ExcuteCode.Fail_Inner_DeSerializeError))
                {
                    PublicConst.SetAPIDomin(false);
                    outputForOem = OemUtil.GetOemInfo(oemCode, softId);
                }
                if (outputForOem.ExcuteCode == Enum_ExcuteCode.Success)
                {
                    string str;
                    if (outputForOem.dictOemSetting.ContainsKey(softId.ToString()))
                    {
                        if (OemSettingsCache == null)
                        {
                            OemSettingsCache = new Dictionary<string, string>();
                        }
                        foreach (string str2 in outputForOem.dictOemSetting[softId.ToString()].Keys)
                        {
                            OemSettingsCache[str2.ToLower()] = outputForOem.dictOemSetting[softId.ToString()][str2];
                        }
                    }
                    if (outputForOem.dictOemSetting.ContainsKey(settingKey))
                    {
                        if (OemSettingsCache == null)
                        {
                            OemSettingsCache = new Dictionary<string, string>();
                        }
                        foreach (string str3 in outputForOem.dictOemSetting[settingKey].Keys)
                        {
                            OemSettingsCache[str3.ToLower()] = outputForOem.dictOemSetting[settingKey][str3];
                        }
                    }
                    AdItems.Clear();
                    str = "";
                    for (int i = 1; i <= 2; i++)
                    {
                        str = string.Format("{0}{1}", "oemad", i);
                        if (((outputForOem.dictOemSetting.ContainsKey(str) && (outputForOem.dictOemSetting[str] != null)) && (outputForOem.dictOemSetting[str] != null)) && (outputForOem.dictOemSetting[str].Count > 0))
                        {
                            foreach (string str4 in outputForOem.dictOemSetting[str].Keys)
                            {
                                AdItems.Add(new AdInfo { Title = str4, Url = outputForOem.dictOemSetting[str][str4], AdLocation = i.ToString() });
                            }
                        }
                    }
                    if ((outputForOem.dictOemSetting.ContainsKey("modulecontrol") && (outputForOem.dictOemSetting["modulecontrol"] != null)) && (outputForOem.dictOemSetting["modulecontrol"].Count > 0))
                    {
                        foreach (string str5 in outputForOem.dictOemSetting["modulecontrol"].Keys)
                        {
                            if (str5 == "enablewx")
                            {
                                enableWeiXinSpread = outputForOem.dictOemSetting["modulecontrol"]["enablewx"] != "0";
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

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
            string str = key.ToLower();
            if ((OemSettingsCache != null) && OemSettingsCache.ContainsKey(str))
            {
                return OemSettingsCache[str];
            }
            return null;
        }
    }
}
