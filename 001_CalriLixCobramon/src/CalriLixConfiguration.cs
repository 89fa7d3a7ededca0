/*
 * Reads and writes string values in named sub-sections of the "CalriLix" section of the
 * executable's configuration. That configuration is opened once, into a static field, when the
 * class is first used. GetValue and SetValue act only on section names listed in SectionNames: any
 * other name yields the default on reads and is ignored on writes. The integer GetValue builds on
 * the string one and falls back to its default when the entry is absent or does not parse.
 */
using System;
using System.Configuration;

namespace CalriLix.Cobramon
{
    /// <summary>
    /// Static access to the "CalriLix" section of the executable's configuration file; changes stay
    /// in memory until Save is called.
    /// </summary>
    internal class CalriLixConfiguration
    {
        /// <summary>
        /// ConfigurationUserLevel.None opens the application-wide file that sits beside the
        /// executable. Every member below reads and writes through this one object.
        /// </summary>
        private static Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        /// <summary>
        /// Allow-list checked by GetValue and SetValue; a section name must appear here to be read
        /// or written.
        /// </summary>
        private static string[] SectionNames = {"CommonSetting", "WidthOfDefaultColumns", "CustomerColumns",
                                               "DefaultColumns", "StartUpColumns", "AdapterList", "TFTP", "Poller", "PACNDisco"};
        #region private function
        /// <summary>
        /// Throws ArgumentException when the section returns no collection for the name; callers
        /// treat a null element as an absent key.
        /// </summary>
        private static CalriLixElement GetElement(string section, string key)
        {
            CalriLixElementCollection collection = null;
            collection = CalriLixConfiguration.Section.GetSection(section);
            if (collection == null)
            {
                throw new ArgumentException();
            }
            CalriLixElement element = collection[key];
            return element;
        }
        #endregion
        public static CalriLixSection Section
        {
            get
            {
                CalriLixSection cns = (CalriLixSection)config.Sections["CalriLix"];
                return cns;
            }
        }
        public static void Save()
        {
            config.Save();
        }
        /// <summary>
        /// Passing (string)null lets absence be told apart from a stored value. Example: stored
        /// "3000" returns 3000, while stored "abc" or a missing key returns defaultValue.
        /// </summary>
        public static int GetValue(string section, string key, int defaultValue)
        {
            string value = null;
            value = GetValue(section, key, (string)null);
            if ( value != null)
            {
                int result = 0;
                if (int.TryParse(value, out result))
                {
                    return result;
                }
            }
            return defaultValue;
        }
        public static string GetValue(string section, string key, string defaultValue)
        {
            CalriLixElement element = null;
            // Null arguments throw even for a section name that would otherwise be rejected.
            if (section == null || key == null)
            {
                throw new ArgumentNullException();
            }
            if (Array.IndexOf(SectionNames, section) != -1)
            {
                element = GetElement(section, key);
                if (element != null)
                {
                    return element.Value;
                }
            }
            return defaultValue;
        }
        public static void SetValue(string section, string key, string value)
        {
            CalriLixElement element = null;
            if (section == null || key == null)
            {
                throw new ArgumentNullException();
            }
            if (Array.IndexOf(SectionNames, section) != -1)
            {
                element = GetElement(section, key);
                if (element != null)
                {
                    element.Value = value;
                }
                else
                {
                    // A key not yet present is appended as a new entry instead of being updated.
                    Section.GetSection(section).Add(key , value);
                }
            }
        }
    }
}
