// Stand-in for the firmware update library CalriLix.PACNFirm, which cannot be had.
using System;

namespace CalriLix.PACNFirm
{
    public class Unit
    {
        public int type;
        public Version ver;
        public string custom;
        public Version custom_ver;
        public Job download3(Version version, int boot, int code, int config) { throw new NotImplementedException(); }
        public UpdateCheck check_update(Version version) { throw new NotImplementedException(); }
    }
}
