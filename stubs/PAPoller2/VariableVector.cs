// Stand-in for the SNMP poller library CalriLix.PAPoller2, which cannot be had.
using System.Collections.Generic;

namespace CalriLix.PAPoller2
{
    public class VariableVector
    {
        private List<Variable> items = new List<Variable>();
        internal VariableVector(List<Variable> items) { this.items = items; }
        public int length { get { return items.Count; } }
        public Variable this[int index] { get { return items[index]; } }
    }
}
