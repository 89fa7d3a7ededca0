// Stand-in for the firmware update library CalriLix.PACNFirm, which cannot be had.
using System;
using System.Collections.Generic;
using System.IO;

namespace CalriLix.PACNFirm
{
    /// <summary>
    /// A device as its unit description tells it: lines "key=value" with unit type, image type,
    /// version, custom, custom version, boot and config (the versions of its boot code and of
    /// its configuration records) and hardware type.
    /// </summary>
    public class Unit
    {
        public int type;
        public Version ver;
        public string custom;
        public Version custom_ver;
        private int boot;
        private int config;
        private string ip;
        private Updater updater;

        internal Unit(Updater updater, string ip, string description)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string line in description.Split('\n'))
            {
                int equal = line.IndexOf('=');
                if (equal > 0)
                    values[line.Substring(0, equal).Trim()] = line.Substring(equal + 1).Trim();
            }
            Func<string, string> text = key =>
            {
                if (!values.ContainsKey(key))
                    throw new InvalidDataException("No " + key + " in the unit of " + ip);
                return values[key];
            };
            Func<string, int> number = key =>
            {
                int value;
                if (!int.TryParse(text(key), out value))
                    throw new InvalidDataException("Bad " + key + " in the unit of " + ip);
                return value;
            };
            this.updater = updater;
            this.ip = ip;
            type = number("unit type");
            ver = Version.parse(text("version"), number("image type"));
            custom = text("custom");
            custom_ver = Version.parse(text("custom version"), ver.type);
            ver.hw = custom_ver.hw = number("hardware type");
            boot = number("boot");
            config = number("config");
        }

        /// <summary>
        /// boot: 0 when the image's boot code is newer, 1 when it differs, 2 always. code: 0 when
        /// the version differs from the running one, 1 always. config: 0 never, 1 when the record
        /// layout differs, 2 always. Nothing to write ends the job at once.
        /// </summary>
        public Job download3(Version version, int boot, int code, int config)
        {
            return new Job("Reading " + (version == null ? "" : version.path), job =>
            {
                if (version == null || !version.valid)
                    throw new InvalidDataException("No firmware image is selected");
                byte[] image = File.ReadAllBytes(version.path);
                Version read = Version.from_header(image, image.Length);
                if (!version.same(read))
                    throw new InvalidDataException(version.path + " has changed");
                UpdateCheck check = check_update(read);
                List<string> parts = new List<string>();
                if (boot == 2 || boot == 1 && check.boot_differs || check.boot_update)
                    parts.Add("boot");
                if (code == 1 || !version.same(custom.Length != 0 ? custom_ver : ver))
                    parts.Add("code");
                if (config == 2 || config == 1 && check.config_update)
                    parts.Add("config");
                if (parts.Count == 0)
                {
                    job.status = ip + " already runs " + version.name;
                    return this;
                }
                job.status = "Writing " + string.Join(", ", parts) + " of " + version.name
                    + " to " + ip;
                new Tftp(job, updater, ip).write(string.Join("+", parts), image);
                job.status = ip + " now runs " + version.name;
                return this;
            });
        }

        public UpdateCheck check_update(Version version)
        {
            if (version == null || !version.valid)
                return null;
            UpdateCheck check = new UpdateCheck();
            check.boot_update = version.boot > boot;
            check.boot_differs = version.boot != boot;
            check.config_update = version.config != config;
            return check;
        }
    }
}
