// Stand-in for the firmware update library CalriLix.PACNFirm, which cannot be had.
using System;
using System.Text;

namespace CalriLix.PACNFirm
{
    /// <summary>
    /// A firmware version: of an image file, read from its header, or of a unit, read from its
    /// description. The name is "major.minor", followed by the custom name for custom firmware.
    /// </summary>
    public class Version
    {
        public string name = "";
        public string path;
        public int type;
        public bool valid;
        public bool exists;

        /// <summary>
        /// Image header, little-endian, at the start of the image file: "CLXF", image type, mask
        /// of the unit types it runs on (bit n for type n), hardware type (2 bytes, 0 for any),
        /// major, minor, boot version, configuration record version, custom name (16 bytes
        /// ASCII, zero-padded, empty for stock firmware).
        /// </summary>
        internal const int header_size = 28;
        internal int units;
        internal int hw;
        internal int major;
        internal int minor;
        internal int boot;
        internal int config;
        internal string custom = "";

        /// <summary>
        /// Versions of one image type, one custom name and one major number share their
        /// configuration record layout: they can replace each other where both run (hardware
        /// type 0 runs anywhere).
        /// </summary>
        public bool is_compatible(Version other)
        {
            return other != null && valid && other.valid && type == other.type
                && major == other.major && custom == other.custom
                && (hw == 0 || other.hw == 0 || hw == other.hw);
        }

        internal bool same(Version other)
        {
            return is_compatible(other) && minor == other.minor;
        }

        internal static Version from_header(byte[] data, int length)
        {
            Version v = new Version();
            if (length < header_size || Encoding.ASCII.GetString(data, 0, 4) != "CLXF")
                return v;
            v.type = data[4];
            v.units = data[5];
            v.hw = data[6] | data[7] << 8;
            v.boot = data[10];
            v.config = data[11];
            v.set(data[8], data[9], Encoding.ASCII.GetString(data, 12, 16).TrimEnd('\0'));
            return v;
        }

        /// <summary>
        /// Reads a name as the unit description gives it; an empty or unreadable name gives an
        /// invalid version.
        /// </summary>
        internal static Version parse(string text, int type)
        {
            Version v = new Version();
            string[] words = text.Trim().Split(new char[] { ' ' }, 2);
            string[] numbers = words[0].Split('.');
            int major, minor;
            v.type = type;
            if (numbers.Length == 2 && int.TryParse(numbers[0], out major)
                && int.TryParse(numbers[1], out minor))
                v.set(major, minor, words.Length > 1 ? words[1].Trim() : "");
            return v;
        }

        private void set(int major, int minor, string custom)
        {
            this.major = major;
            this.minor = minor;
            this.custom = custom;
            name = String.Format("{0}.{1:D2}", major, minor)
                + (custom.Length != 0 ? " " + custom : "");
            valid = true;
        }
    }
}
