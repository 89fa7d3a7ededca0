/*
 * Wraps a PAPoller2 Manager and gives the rest of the program SNMP-style reads and watch
 * registration by IP and OID. Init reads the timeout, retry count, thread count and poll rate from
 * the "Poller" config section, then starts the poller. GetHWType and GetOidsValue do one-off reads
 * through Poller.get. AddToWatch, AddWatchOids and EndWatchOids register or remove ip/OID pairs
 * with the poller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalriLix.PAPoller2;


namespace CalriLix.Cobramon
{
    class PollerManager
    {
        private int pollerRate;
        /// <summary>
        /// Until Init runs, PollerRate reports the default of 5.
        /// </summary>
        public  PollerManager()
        {
            Poller = new Manager();
            pollerRate = 5;
        }

        public void Init()
        {
            pollerRate = CalriLixConfiguration.GetValue("Poller", "Poll Rate", 5);
            Poller.timeout = CalriLixConfiguration.GetValue("Poller", "Timeout", 3000);
            Poller.retry_count = CalriLixConfiguration.GetValue("Poller", "Retry Count", 3);
            Poller.num_threads = CalriLixConfiguration.GetValue("Poller", "Number Of Threads", 5);

            // The settings are applied before start, so the poller starts with them.
            Poller.start();
        }

        public int GetHWType( string ip )
        {
            // Reads a single fixed OID and parses its value as an int; an invalid result or a
            // non-numeric value returns -1, e.g. "3" gives 3 and "abc" gives -1.
            string oid = "1.3.6.1.4.1.2680.1.1.1.10.0";
            Variable v = null;

            v = Poller.get(ip, oid);

            if (v.valid)
            {
                int t = 0;
            
                if( int.TryParse(v.value,out t))
                    return t;    
            }

            return -1;

        }

        private Manager poller;
        public Manager Poller
        {
            get { return poller; }
            set { poller = value; }
        }
        public int PollerRate
        {
            get { return pollerRate; }
        }

        public string GetOidsValue(string ip, List<string> oids)
        {
            int i = 0; //index
            String[] ss = null;
            string s;

            Variable v = null;

            if (oids.Count == 0)
            {
                s = "";
            }
            else
            {
                ss = new String[oids.Count];
                
                // Each OID gets its own get call, in list order, and the values are joined with
                // "/"; for example, values 1, 2 and 3 give "1/2/3", and an empty list gives "".
                for(i = 0; i < oids.Count; i++ )
                {

                    v = Poller.get(ip, oids[i]);
                    ss[i] = v.value;

                }
                
                s = String.Join("/", ss);
            }

            return s;
        }

        public void AddToWatch(string ip)
        {
            int i, j;
            List<string> oids = null;


            // Watches every OID of every column in WatchColumns for this IP; an OID that appears
            // in several columns is passed to watch once per column.
            List<Column> cs = CobramonApp.GetApp().OManager.WatchColumns;

            for (i = 0; i < cs.Count; i++)
            {
                oids = cs[i].Oids;
                for (j = 0; j < oids.Count; j++)
                {
                    Poller.watch(ip, oids[j]);
                }
            }
        }

        public void EndWatchOids(string ip, List<string> oids)
        {
            int i;

            for (i = 0; i < oids.Count; i++)
            {
                Poller.end_watch(ip, oids[i]);
            }
        }

        public void AddWatchOids(string ip, List<string> oids)
        {
            int i;

            for (i = 0; i < oids.Count; i++)
            {

                Poller.watch(ip, oids[i]);
            }
        }

    }

}
