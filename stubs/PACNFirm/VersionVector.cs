// Stand-in for the firmware update library CalriLix.PACNFirm, which cannot be had.
using System.Collections.Generic;

namespace CalriLix.PACNFirm
{
    public class VersionVector
    {
        private List<Version> items = new List<Version>();
        public int length { get { return items.Count; } }
        public Version this[int index] { get { return items[index]; } }
        internal void add(Version version) { items.Add(version); }
    }
}
