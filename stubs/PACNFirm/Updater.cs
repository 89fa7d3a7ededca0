// Stand-in for the firmware update library CalriLix.PACNFirm, which cannot be had.
using System;

namespace CalriLix.PACNFirm
{
    /// <summary>
    /// Reads the firmware folder and runs upload and download jobs over TFTP.
    /// </summary>
    public class Updater
    {
        public bool debug;
        public int holdoff;
        public int retries;
        public int timeout;
        public int write_timeout;
        public void init(string folder) { throw new NotImplementedException(); }
        public Job upload(string ip) { throw new NotImplementedException(); }
        public Version find_prefered(Version version) { throw new NotImplementedException(); }
        public VersionVector find_compatible(Version version) { throw new NotImplementedException(); }
        public VersionVector find_sametype(int type, int hwType) { throw new NotImplementedException(); }
    }
}
