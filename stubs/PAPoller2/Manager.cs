// Stand-in for the SNMP poller library CalriLix.PAPoller2, which cannot be had.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using CalriLix.Stubs.Snmp;

namespace CalriLix.PAPoller2
{
    /// <summary>
    /// Polls watched OIDs of devices and keeps their changed values.
    /// </summary>
    public class Manager : IDisposable
    {
        public int timeout = 3000;
        public int retry_count = 3;
        public int num_threads = 5;
        public int poll_period = 1000;
        public int watch_size { get { lock (sync) { return watches.Values.Sum(l => l.Count); } } }

        private class watched
        {
            public string oid;
            public Variable last;
            public bool changed;
        }

        private readonly object sync = new object();
        // Each device's watched OIDs in watch order; an OID no longer watched drops its entry, so a
        // poll still running for it changes nothing anyone reads.
        private Dictionary<string, List<watched>> watches = new Dictionary<string, List<watched>>();
        private Queue<string> due = new Queue<string>();
        private HashSet<string> busy = new HashSet<string>();
        private List<Thread> workers = new List<Thread>();
        private bool running;
        private DateTime next_round;

        public void start()
        {
            lock (sync)
            {
                if (running)
                    return;
                running = true;
                next_round = DateTime.UtcNow;
                for (int i = 0; i < Math.Max(1, num_threads); i++)
                {
                    Thread t = new Thread(work) { IsBackground = true, Name = "PAPoller2" };
                    workers.Add(t);
                    t.Start();
                }
            }
        }

        public void stop()
        {
            Thread[] ts;
            lock (sync)
            {
                running = false;
                Monitor.PulseAll(sync);
                ts = workers.ToArray();
                workers.Clear();
            }
            foreach (Thread t in ts)
                t.Join();
        }

        public Variable get(string ip, string oid)
        {
            return read(ip, new[] { oid })[0];
        }

        public void watch(string ip, string oid)
        {
            lock (sync)
            {
                List<watched> l;
                if (!watches.TryGetValue(ip, out l))
                    watches.Add(ip, l = new List<watched>());
                if (!l.Any(w => w.oid == oid))
                    l.Add(new watched { oid = oid });
            }
        }

        public void end_watch(string ip, string oid)
        {
            lock (sync)
            {
                List<watched> l;
                if (watches.TryGetValue(ip, out l) && l.RemoveAll(w => w.oid == oid) > 0 && l.Count == 0)
                    watches.Remove(ip);
            }
        }

        public void end_device_watch(string ip)
        {
            lock (sync) { watches.Remove(ip); }
        }

        public void clear_watch()
        {
            lock (sync)
            {
                watches.Clear();
                due.Clear();
            }
        }

        public VariableVector get_device_changes(string ip)
        {
            List<Variable> changes = new List<Variable>();
            lock (sync)
            {
                List<watched> l;
                if (watches.TryGetValue(ip, out l))
                {
                    foreach (watched w in l.Where(w => w.changed))
                    {
                        w.changed = false;
                        changes.Add(w.last);
                    }
                }
            }
            return new VariableVector(changes);
        }

        public void Dispose()
        {
            stop();
            clear_watch();
        }

        /// <summary>
        /// A worker takes the next device due, reads all its watched OIDs in one request and marks
        /// the values that differ from the last poll; every poll_period all devices fall due again.
        /// </summary>
        private void work()
        {
            string ip;
            List<watched> polled;
            while (true)
            {
                lock (sync)
                {
                    while (running && due.Count == 0)
                    {
                        int wait = (int)(next_round - DateTime.UtcNow).TotalMilliseconds;
                        if (wait > 0)
                        {
                            Monitor.Wait(sync, wait);
                            continue;
                        }
                        // A device still being read or waiting is not queued twice.
                        foreach (string d in watches.Keys.Where(d => !busy.Contains(d) && !due.Contains(d)))
                            due.Enqueue(d);
                        next_round = DateTime.UtcNow.AddMilliseconds(poll_period);
                    }
                    if (!running)
                        return;
                    ip = due.Dequeue();
                    if (!watches.TryGetValue(ip, out polled))
                        continue;
                    polled = polled.ToList();
                    busy.Add(ip);
                }
                Variable[] vs = read(ip, polled.Select(w => w.oid).ToList());
                lock (sync)
                {
                    busy.Remove(ip);
                    for (int i = 0; i < vs.Length; i++)
                    {
                        Variable last = polled[i].last;
                        if (last == null || last.value != vs[i].value || last.type != vs[i].type || last.valid != vs[i].valid)
                        {
                            polled[i].last = vs[i];
                            polled[i].changed = true;
                        }
                    }
                }
            }
        }

        private Variable[] read(string ip, IList<string> oids)
        {
            SnmpClient client = new SnmpClient(ip) { TimeoutMs = timeout, Retries = retry_count };
            List<SnmpVariable> vars = oids.Select(o => new SnmpVariable(o, 0, null)).ToList();
            int status = client.Get(vars);
            // A device refusing the whole request is asked for each OID alone, so one bad OID
            // spoils only its own value.
            if (status != 0 && status != SnmpClient.Timeout && oids.Count > 1)
                return oids.SelectMany(o => read(ip, new[] { o })).ToArray();
            return vars.Select(v => variable(v, status == 0)).ToArray();
        }

        private static Variable variable(SnmpVariable v, bool answered)
        {
            Variable r = new Variable { name = v.Oid, type = answered ? v.Syntax : 0, valid = answered && v.Value != null, value = "" };
            byte[] b = v.Value as byte[];
            if (r.valid)
                r.value = b == null ? Convert.ToString(v.Value, CultureInfo.InvariantCulture) : v.Syntax == 64 ? string.Join(".", b) : Encoding.UTF8.GetString(b);
            return r;
        }
    }
}
