// Stand-in for the device discovery library CalriLix.PACNDisco, which cannot be had.
using System.Collections.Generic;

namespace CalriLix.PACNDisco
{
    public class AdapterVector
    {
        internal List<Adapter> items = new List<Adapter>();
        public int length { get { return items.Count; } }
        public Adapter this[int index] { get { return items[index]; } }
    }
}
