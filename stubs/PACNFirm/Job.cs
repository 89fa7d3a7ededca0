// Stand-in for the firmware update library CalriLix.PACNFirm, which cannot be had.
using System;

namespace CalriLix.PACNFirm
{
    public class Job
    {
        public int done;
        public int percent;
        public string status;
        public Unit result() { throw new NotImplementedException(); }
        public void cancel() { throw new NotImplementedException(); }
    }
}
