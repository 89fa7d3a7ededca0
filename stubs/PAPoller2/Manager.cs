// Stand-in for the SNMP poller library CalriLix.PAPoller2, which cannot be had.
using System;

namespace CalriLix.PAPoller2
{
    /// <summary>
    /// Polls watched OIDs of devices and keeps their changed values.
    /// </summary>
    public class Manager : IDisposable
    {
        public int timeout;
        public int retry_count;
        public int num_threads;
        public int poll_period;
        public int watch_size { get { throw new NotImplementedException(); } }
        public void start() { throw new NotImplementedException(); }
        public void stop() { throw new NotImplementedException(); }
        public Variable get(string ip, string oid) { throw new NotImplementedException(); }
        public void watch(string ip, string oid) { throw new NotImplementedException(); }
        public void end_watch(string ip, string oid) { throw new NotImplementedException(); }
        public void end_device_watch(string ip) { throw new NotImplementedException(); }
        public void clear_watch() { throw new NotImplementedException(); }
        public VariableVector get_device_changes(string ip) { throw new NotImplementedException(); }
        public void Dispose() { throw new NotImplementedException(); }
    }
}
