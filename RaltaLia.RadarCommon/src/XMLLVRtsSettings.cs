/*
 * Static helpers that read and write three XML settings files. The per-user file holds the
 * language. The machine-wide common file holds the fault manager address, port and enable flag.
 * The admin file holds the RTM address and the encrypted password. Getters fall back to fixed
 * defaults when a value is missing, except the password, which throws. The fault manager setters
 * create their node first if needed. LVRtsSettings uses these getters for its initial values and
 * SetLanguage when the language setting changes.
 */
using System;
using System.IO;
using System.Windows.Forms;

using RaltaLia.Util;
using RaltaLia.Components;

using RaltaLia.Localization;
using RaltaLia.RadarCommon.Resources.Translation;

namespace RaltaLia.RadarCommon
{
    public class XMLLVRtsSettings
    {
        /// <summary>
        /// The paths are computed once, at type initialization. The user file lives under the
        /// roaming application data folder; the other two live under the all-users application data
        /// folder.
        /// </summary>
        public static string userSettingsPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Zallevia Didactic\\LVRts\\UserSettings.xml";
        public static string commonSettingsPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Zallevia Didactic\\LVRts\\CommonSettings.xml";
        public static string adminSettingsPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Zallevia Didactic\\LVRts\\AdminSettings.xml";

        public static void CreateXMLUserSettings()
        {
            // The directory is created only when the file is missing. CreateDirectory does nothing
            // if the folder already exists.
            if (!File.Exists(userSettingsPath))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(userSettingsPath));
            }

            LVXmlFileSettings xmlSettings = new LVXmlFileSettings(userSettingsPath);            

            // If a Language node already exists, nothing is written, so a user's earlier choice is
            // kept. Otherwise the Settings root and a Language node defaulting to "en" are
            // created.
            if (xmlSettings.NodeExist("Language")) { return; }
            xmlSettings.CreateNode("", "Settings", null);

            xmlSettings.CreateNode("Settings", "Language", new string[] { "Value" });
            xmlSettings.ChangeAttribute("Settings", "Language", "Value", "en");
        }

        /// <summary>
        /// Check if CommonSettings.xml exist or not
        /// </summary>
        /// <returns>True if it is exist, otherwise false.</returns>
        public static bool IsXMLCommonSettingsExist()
        {
            return File.Exists(commonSettingsPath);
        }

        /// <summary>
        /// Create XML common settings file
        /// </summary>
        public static void CreateXMLCommonSettings()
        {
            if (!File.Exists(commonSettingsPath))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(commonSettingsPath));
            }

            LVXmlFileSettings xmlCommonSettings = new LVXmlFileSettings(commonSettingsPath);

            // Unlike CreateXMLUserSettings, this adds the root node without first checking whether
            // one exists.
            xmlCommonSettings.CreateNode("", "Settings", null);
        }

        public static String GetLanguage()
        {
            String language = LVXmlFileSettings.GetAttribute(userSettingsPath, "Settings", "Language", "Value");
            // Only null falls back to "en"; an empty attribute is returned as an empty string.
            if (language == null)
            {
                return "en";
            }
            else
            {
                return language;
            }

        }

        public static int GetFaultManagerPortNumber()
        {
            String portNumber_tmp = LVXmlFileSettings.GetAttribute(commonSettingsPath, "Settings", "FaultManagerPortNumber", "Value");
            // A missing, empty or non-numeric value falls back to 8002. For example, "abc" gives
            // 8002 and "9000" gives 9000. No range check is made, so any Int32 is accepted.
            if (portNumber_tmp == null || portNumber_tmp == "")
            {
                return 8002;
            }
            else
            {
                int portNumber;
                if (!Int32.TryParse(portNumber_tmp, out portNumber))
                {
                    return 8002;
                }
                
                return portNumber;
            }
        }

        public static String GetRtmAddress()
        {
            String rtmAddress = LVXmlFileSettings.GetAttribute(adminSettingsPath, "Settings", "RtmAddress", "Value");

            // Only null triggers the fixed default address; an empty value is returned as it is.
            if (rtmAddress == null)
            {
                return "192.168.0.200";
            }
            else
            {
                return rtmAddress;
            }
        }

        public static String GetFaultManagerAddress()
        {
            String faultManagerAddress = LVXmlFileSettings.GetAttribute(commonSettingsPath, "Settings", "FaultManagerAddress", "Value");
            // Both null and empty values fall back to the fixed default address.
            if (faultManagerAddress == null || faultManagerAddress == "")
            {
                return "192.168.0.201";
            }
            else
            {
                return faultManagerAddress;
            }
        }

        public static Boolean GetEnableFaultManager()
        {
            String enableFaultManager = LVXmlFileSettings.GetAttribute(commonSettingsPath, "Settings", "EnableFaultManager", "Value");
            if (enableFaultManager == null || enableFaultManager == "")
            {
                return false;
            }
            else
            {
                // Convert.ToBoolean accepts "true" or "false" in any letter case and throws
                // FormatException on other text. The LVRtsSettings constructor catches that and
                // requests that the application close.
                return Convert.ToBoolean(enableFaultManager);
            }
        }

        public static String GetEncryptedPassword()
        {
            String passwordEncrypted = LVXmlFileSettings.GetAttribute(adminSettingsPath, "Settings", "Password", "Value");
            if (passwordEncrypted == null)
            {
                // A missing password is an error, not a default. The exception message comes from
                // the localized Strings resource.
                throw (new Exception(Strings.CannotFindLVRTSPassword));
            }

            return passwordEncrypted;
        }

        public static void SetLanguage(String language)
        {
            // No node is created here, so this relies on CreateXMLUserSettings having already made
            // the Language node.
            LVXmlFileSettings.ChangeAttribute(userSettingsPath, "Settings", "Language", "Value", language);
        }

        public static void SetFaultManagerPortNumber(int portNumber)
        {
            LVXmlFileSettings xmlSettings = new LVXmlFileSettings(commonSettingsPath);
            if (!xmlSettings.NodeExist("FaultManagerPortNumber"))
            {
                xmlSettings.CreateNode("Settings", "FaultManagerPortNumber", new String[] { "Value" });
            }

            // The port is stored as a decimal string, which GetFaultManagerPortNumber parses back.
            xmlSettings.ChangeAttribute("Settings", "FaultManagerPortNumber", "Value", portNumber.ToString());
        }

        public static void SetFaultManagerAddress(String address)
        {
            LVXmlFileSettings xmlSettings = new LVXmlFileSettings(commonSettingsPath);
            if (!xmlSettings.NodeExist("FaultManagerAddress"))
            {
                xmlSettings.CreateNode("Settings", "FaultManagerAddress", new String[] { "Value" });
            }
            xmlSettings.ChangeAttribute("Settings", "FaultManagerAddress", "Value", address);

        }

        public static void SetEnableFaultManager(Boolean enable)
        {
            LVXmlFileSettings xmlSettings = new LVXmlFileSettings(commonSettingsPath);
            if (!xmlSettings.NodeExist("EnableFaultManager"))
            {
                xmlSettings.CreateNode("Settings", "EnableFaultManager", new String[] { "Value" });
            }
            // bool.ToString() writes "True" or "False", which GetEnableFaultManager reads back
            // through Convert.ToBoolean.
            xmlSettings.ChangeAttribute("Settings", "EnableFaultManager", "Value", enable.ToString());
        }

    }
}
