// Stand-in for the firmware update library CalriLix.PACNFirm, which cannot be had.
using System;

namespace CalriLix.PACNFirm
{
    public class Version
    {
        public string name;
        public string path;
        public int type;
        public bool valid;
        public bool exists;
        public bool is_compatible(Version other) { throw new NotImplementedException(); }
    }
}
