// Stand-in for the firmware update library CalriLix.PACNFirm, which cannot be had.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CalriLix.PACNFirm
{
    /// <summary>
    /// Reads the firmware folder and runs upload and download jobs over TFTP. Each transfer
    /// starts after holdoff ms; each packet waits timeout ms for its answer (write_timeout ms
    /// while writing) and goes again up to retries times; debug traces every packet.
    /// </summary>
    public class Updater
    {
        public bool debug;
        public int holdoff;
        public int retries;
        public int timeout;
        public int write_timeout;
        private List<Version> images = new List<Version>();

        /// <summary>
        /// Every file of the folder whose header reads is an image; a missing folder has none.
        /// They are kept in order of type, custom name and version.
        /// </summary>
        public void init(string folder)
        {
            images.Clear();
            if (!Directory.Exists(folder))
                return;
            foreach (string path in Directory.GetFiles(folder))
            {
                byte[] header = new byte[Version.header_size];
                int length = 0;
                try
                {
                    using (FileStream file = File.OpenRead(path))
                        length = file.Read(header, 0, header.Length);
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                    continue;
                }
                Version image = Version.from_header(header, length);
                image.path = path;
                if (image.valid)
                    images.Add(image);
            }
            images.Sort((a, b) => a.type != b.type ? a.type - b.type
                : a.custom != b.custom ? string.CompareOrdinal(a.custom, b.custom)
                : a.major != b.major ? a.major - b.major : a.minor - b.minor);
        }

        /// <summary>
        /// Reads the unit description from the device; the job's result is the unit.
        /// </summary>
        public Job upload(string ip)
        {
            return new Job("Reading unit from " + ip, job =>
            {
                Unit unit = new Unit(this, ip,
                    Encoding.ASCII.GetString(new Tftp(job, this, ip).read("unit")));
                job.status = ip + " runs " + unit.ver.name;
                return unit;
            });
        }

        /// <summary>
        /// The newest compatible image, or the version itself when there is none.
        /// </summary>
        public Version find_prefered(Version version)
        {
            VersionVector compatible = find_compatible(version);
            return compatible.length != 0 ? compatible[compatible.length - 1] : version;
        }

        public VersionVector find_compatible(Version version)
        {
            return find(image => version.is_compatible(image));
        }

        /// <summary>
        /// The images that run on the unit type and the hardware type (-1, unknown, takes all).
        /// </summary>
        public VersionVector find_sametype(int type, int hwType)
        {
            return find(image => (image.units >> type & 1) != 0
                && (image.hw == 0 || hwType < 0 || image.hw == hwType));
        }

        private VersionVector find(Predicate<Version> match)
        {
            VersionVector found = new VersionVector();
            foreach (Version image in images)
            {
                if (match(image))
                {
                    image.exists = File.Exists(image.path);
                    found.add(image);
                }
            }
            return found;
        }
    }
}
