/*
 * Keeps grid rows for the devices found on the selected network adapter and keeps the poller's
 * watch list in step with them. Each row in Values is a string dictionary keyed by "S" (status
 * icon), "IP Address", "MAC Address" and one entry per watched column, and rows are matched to
 * devices by MAC. RefreshDevice reads the adapter's current device list and starts or ends watches
 * as devices appear, age out or change address. It then resizes the poll period and copies the
 * poller's changed variables into the rows. Multi-OID columns hold their values joined with "/" in
 * the column's OID order. SetNewAdapter clears everything and starts on another adapter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;
using CalriLix.PACNDisco;
using CalriLix.PAPoller2;
using Manager = CalriLix.PACNDisco.Manager;

namespace CalriLix.Cobramon
{
    internal class DiscoManager
    {
        private Manager manager = new Manager();
        
        public DiscoManager()
        {
            Adapters = new Dictionary<string, Adapter>();
            Devices = new List<Device>();
            values = new ObservableCollection<Dictionary<string, string>>();
            CurrentAdapter = null;
            counterBaselines = new Dictionary<string, int>();
            // Age threshold used throughout: a device younger than this counts as active, any
            // other as dead. Init replaces this starting value with the application's setting.
            ageToDie = 5000;
        }
        /// <summary>
        /// Takes this machine's adapters with their saved address ranges, then starts on the saved
        /// adapter, or the first one when it is gone.
        /// </summary>
        public void Init()
        {
            AdapterVector adapters = null;
            CalriLixElement saved = null;
            string name = null;
            adapters = manager.adapters;
            for (int i = 0; i < adapters.length; ++i)
            {
                // The saved address range and auto-assign flag, keyed by adapter name, are copied
                // onto the adapter before it is used. "1" is the only value that turns auto-assign
                // on.
                saved = CalriLixConfiguration.Section.AdapterList[adapters[i].name];
                if (saved != null)
                {
                    adapters[i].ip_start = saved.IPDefaultStart;
                    adapters[i].ip_end = saved.IPDefaultEnd;
                    adapters[i].autoassign = saved.AutoAssign == "1";
                }
                Adapters.Add(adapters[i].name, adapters[i]);
            }
            ageToDie = CobramonApp.GetApp().AgeToDie;
            // On a first Init, CurrentAdapter is still null, so SetNewAdapter gets past its
            // same-name check and starts the adapter.
            name = CalriLixConfiguration.GetValue("CommonSetting", "Adapter Index", adapters[0].name);
            SetNewAdapter(Adapters.ContainsKey(name) ? name : adapters[0].name);
        }
        public Dictionary<string, Adapter> Adapters { get; set; }
        public List<Device> Devices { get; set; }
        public string CurrentAdapter { get; set; }
        public ObservableCollection<Dictionary<string, string>> Values
        {
            get
            {
                return values;
            }
        }
        public void RefreshDevice()
        {
            List<Device> newDevices = null;
            string oldIp = null;
            Device device = null;
            int val;
            PollerManager pm = null;
            Adapter adapter = null;
            int interval;
            pm = CobramonApp.GetApp().PManager;
            if (CurrentAdapter == null)
            {
                return;
            }
            // Get new device
            newDevices = new List<Device>();
            adapter = Adapters[CurrentAdapter];
            device = adapter.device_first();
            // The adapter's iteration ends at a device whose valid flag is false.
            while (device.valid)
            {
                newDevices.Add(device);
                device = adapter.device_next(device);
            }
            // Compare with origin device list
            for (int i = 0; i < newDevices.Count; ++i)
            {
                // Rows are found by MAC, so a device that changes address keeps its row.
                val = GetValueIndex(newDevices[i].mac);
                if (val == -1)
                {
                    // Does not exist this device in origin device list
                    if (newDevices[i].age < ageToDie)
                    {
                        InitDeviceValues(newDevices[i]);
                    }
                }
                else
                {
                    oldIp = values[val]["IP Address"];
                    // Compares the row's stored IP with the new one. If there was none before but
                    // there is one now, the row is rebuilt, which starts a watch. A lost address
                    // ends the old watch. The same address starts or ends the watch when the
                    // device crossed ageToDie. A changed address moves the watch to the new IP if
                    // the device is still active.
                    if (NullIP(oldIp))
                    {
                        if (!NullIP(newDevices[i].ip))
                        {
                            InitDeviceValues(newDevices[i]);
                        }
                    }
                    else if (NullIP(newDevices[i].ip))
                    {
                        pm.Poller.end_device_watch(oldIp);
                    }
                    else if (oldIp == newDevices[i].ip)
                    {
                        // Check ipAddress same
                        string iconStatus = values[val]["S"];
                        // The row's icon records whether the device was active at the last
                        // refresh, so comparing it with the current age detects a crossing of
                        // ageToDie in either direction.
                        bool isActive = (iconStatus ==
                            CobramonApp.ActiveIcon);
                        if (!isActive && (newDevices[i].age < ageToDie))
                        {
                            pm.AddToWatch(oldIp);
                        }
                        else if (isActive && (newDevices[i].age >=
                            ageToDie))
                        {
                            pm.Poller.end_device_watch(oldIp);
                        }
                    }
                    else
                    {
                        pm.Poller.end_device_watch(oldIp);
                        if (newDevices[i].age < ageToDie)
                        {
                            pm.AddToWatch(newDevices[i].ip);
                        }
                    }
                }
            }
            Devices.Clear();
            // Devices now refers to the fresh list, which GetDevice and UpdateDefaultValue read.
            Devices = newDevices;

            // Update timer interval
            interval =
                ((pm.Poller.watch_size + pm.PollerRate - 1) * 1000) / pm.PollerRate;
            if (interval > 1000)
            {
                pm.Poller.poll_period = interval;
            }

            // Update value in data grid
            UpdateDefaultValue();

            for (int i = 0; i < newDevices.Count; ++i)
            {
                RefreshDeviceValue(newDevices[i]);
            }
        }
        public void EndWatchColumn(Column column)
        {
            int i;
            string ip = null;
            bool isActive;
            int order = column.Order;
            // The column first leaves OidManager's watch list. Then every row drops its cell, and
            // only active rows with an IP stop polling the column's OIDs.
            CobramonApp.GetApp().OManager.RemoveColumnFromWatch(column);
            for (i = 0; i < values.Count; ++i)
            {
                values[i].Remove(column.Name);
                isActive = (values[i]["S"] == CobramonApp.ActiveIcon);
                ip = values[i]["IP Address"];
                if (isActive && !NullIP(ip))
                {
                    CobramonApp.GetApp().PManager.EndWatchOids(ip , column.Oids);
                }
            }
        }
        public void AddWatchColumn(Column column)
        {
            int i;
            string ip = null;
            // Active rows with an IP get the poller's current value and, for a dynamic column, an
            // ongoing watch; other rows get blank placeholders. Dictionary.Add throws if a row
            // already has a cell with this column's name.
            CobramonApp.GetApp().OManager.AddColumnToWatch(column);
            for (i = 0; i < values.Count; ++i)
            {
                bool isActive = (values[i]["S"] == CobramonApp.ActiveIcon);
                ip = values[i]["IP Address"];
                if (isActive && !NullIP(ip))
                {
                    values[i].Add(column.Name, 
                        CobramonApp.GetApp().PManager.GetOidsValue(ip ,
                        column.Oids));
                    if (column.Dynamic)
                    {
                        CobramonApp.GetApp().PManager.AddWatchOids(ip,
                            column.Oids);
                    }
                }
                else
                {
                    values[i].Add(column.Name, GetOidsEmptyValue(column.Oids));
                }
            }
        }
        /// <summary>
        /// Clears the poller's entire watch list along with the devices and rows; counter baselines
        /// are kept.
        /// </summary>
        public void Reset()
        {
            CobramonApp.GetApp().PManager.Poller.clear_watch();
            Devices.Clear();
            values.Clear();
        }
        public void SetNewAdapter(string name)
        {
            Adapter adapter = null;
            // Re-selecting the current adapter leaves all state untouched.
            if (CurrentAdapter == name)
            {
                return;
            }
            Reset();
            CurrentAdapter = name;
            adapter = Adapters[CurrentAdapter];
            adapter.start();
            // The integer "autosend" setting in the PACNDisco section enables send_reservation
            // when non-zero; the default 0 leaves it off.
            adapter.send_reservation =
                CalriLixConfiguration.GetValue("PACNDisco","autosend",0) != 0;
            // Waits one second after starting the adapter, before the first device refresh.
            System.Threading.Thread.Sleep(1000);
            RefreshDevice();
        }
        public void Close()
        {
            manager.close();
        }
        public Device GetDevice(string mac)
        {
            for (int i = 0; i < Devices.Count; ++i)
            {
                if (Devices[i].mac == mac)
                {
                    return Devices[i];
                }
            }
            return null;
        }
        public static bool NullIP(string ip)
        {
            // A null, empty or all-zero address means the device has no IP.
            return ( ip == null || ip == "0.0.0.0" || ip == "");
        }
        /// <summary>
        /// After this, the next RefreshDeviceValue takes each counter's current reading as its new
        /// zero.
        /// </summary>
        public void ClearCounterBaselines()
        {
            counterBaselines.Clear();
        }
        private void InitDeviceValues(Device device)
        {
            Dictionary<string, string> newValue = null;
            int valIndex;
            List<Column> columns = null;
            string ip = null;
            string status;
            PollerManager pm = null;

            newValue = null;
            // Reuses and clears the row of a device with the same MAC; otherwise a new row is
            // appended to the observable collection.
            valIndex = GetValueIndex(device.mac);
            if (valIndex == -1)
            {
                newValue = new Dictionary<string, string>();
                values.Add(newValue);
            }
            else
            {
                newValue = values[valIndex];
                newValue.Clear();
            }
            if (device.age < ageToDie)
            {
                status = CobramonApp.ActiveIcon;
            }
            else
            {
                status = CobramonApp.DeadIcon;
            }
            newValue.Add("S", status);
            ip = device.ip;
            newValue.Add("IP Address", ip);
            newValue.Add("MAC Address", device.mac);
            pm = CobramonApp.GetApp().PManager;
            columns = CobramonApp.GetApp().OManager.WatchColumns;
            // Adds one blank cell per watched column, shaped by GetOidsEmptyValue so multi-OID
            // cells can later be split on "/".
            for (int i = 0; i < columns.Count; ++i)
            {
                newValue.Add(columns[i].Name, 
                    GetOidsEmptyValue(columns[i].Oids));
            }
            // Only active devices that have an IP are handed to the poller.
            if (device.age < ageToDie && !NullIP(ip))
            {
                pm.AddToWatch(ip);
            }
        }
        /// <summary>
        /// Linear search of the rows by MAC; returns -1 when none matches.
        /// </summary>
        private int GetValueIndex(string mac)
        {
            for (int i = 0; i < values.Count; ++i)
            {
                if (values[i]["MAC Address"] == mac)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Reads one OID's value from a device's cell: the whole cell for a single-OID column,
        /// otherwise the "/"-separated piece at that OID's index. An unknown MAC gives an empty
        /// string. Example: OIDs [a, b] with cell "5/7" give "7" for b.
        /// </summary>
        private string GetDeviceOidValue(string mac, string oid)
        {
            Column col = null;
            string result;
            string[] splitArr = null;
            char[] splitter = null;
            string data;
            int valIndex;
            Dictionary<string, string> value = null;
            col = null;
            data = null;
            splitter = null;
            splitArr = null;
            valIndex = GetValueIndex(mac);
            if (valIndex != -1)
            {
                value = values[valIndex];
                col = CobramonApp.GetApp().OManager.GetByOid(oid);               
                data = value[col.Name];
                if (col.Oids.Count == 1)
                {
                    result = data;
                }
                else
                {
                    splitter = new char[1];
                    splitter[0] = '/';
                    splitArr = data.Split(splitter);
                    result = splitArr[col.Oids.IndexOf(oid)];
                }
            }
            else
            {
                result = "";
            }
            return result;
        }
        /// <summary>
        /// Writes one OID's value into a device's cell, the inverse of GetDeviceOidValue; an
        /// unknown MAC is ignored.
        /// </summary>
        private void ReplaceNewValue(string mac, string oid, string value)
        {
            int index;
            Column col = null;
            Dictionary<string, string> deviceValues = null;
            int val;
            string[] splitArr = null;
            string data = null;
            char[] splitter = {'/'};
            col = null;
            index = GetValueIndex(mac);
            splitArr = null;
            if (index != -1)
            {
                // This one OID's integer reading is shown in hexadecimal, e.g. 255 becomes "0xFF";
                // a non-integer value passes through unchanged.
                if (oid == "1.3.6.1.4.1.2680.1.1.3.3.0")
                {
                    val = 0;
                    if (int.TryParse(value, out val))
                    {
                        value = string.Format("0x{0:X}", val);
                    }
                }
                deviceValues = values[index];
                col = CobramonApp.GetApp().OManager.GetByOid(oid);
                data = deviceValues[col.Name];
                if (col.Oids.Count == 1)
                {
                    deviceValues[col.Name] = value;
                }
                else
                {
                    // The cell is split on "/", the piece at this OID's index is replaced and the
                    // pieces are rejoined. Example: OIDs [a, b], cell " / " and a new b value of 7
                    // give " /7".
                    splitter[0] = '/';
                    splitArr = data.Split(splitter);
                    splitArr[col.Oids.IndexOf(oid)] = value;
                    deviceValues[col.Name] = string.Join("/" , splitArr);
                }
            }
        }
        private void RefreshDeviceValue(Device device)
        {
            Variable var;
            int i, current;
            string key;
            Column column;
            VariableVector vv;
            PollerManager pm = null;
            vv = null;
            var = null;
            column = null;
            key = null;
            // Dead devices and devices without an address keep their last shown values.
            if (NullIP(device.ip) || device.age >= ageToDie)
            {
                return;
            }
            pm = CobramonApp.GetApp().PManager;
            vv = pm.Poller.get_device_changes(device.ip);
            for (i = 0; i < vv.length; ++i)
            {
                var = vv[i];
                // Each variable returned by the poller is mapped to its column by its OID name.
                column = CobramonApp.GetApp().OManager.GetByOid(var.name);
                // SortByInteger follows only the latest variable seen for the column.
                if (column.Oids.Count == 1 && (var.type == 2 || var.type == 'G' || var.type == 'F' || var.type == 'A'))
                {
                    column.SortByInteger = true;
                }
                else
                {
                    column.SortByInteger = false;
                }
                // Type 'A' values are shown relative to a baseline, the first valid reading for
                // that device and OID. Example: with baseline 1000, a reading of 1250 shows "250",
                // and a reading below 1000 shows "Overflow". An unparsable reading counts as 0.
                if (var.type == 'A' && var.valid)
                {
                    current = 0;
                    if (!int.TryParse(var.value, out current))
                    {
                        current = 0;
                    }
                    // Key is MAC plus OID so baselines stay separate per device; ClearCounterBaselines
                    // restarts all of them.
                    key = string.Format("{0}+{1}", device.mac , var.name);
                    if (!counterBaselines.ContainsKey(key))
                    {
                        counterBaselines.Add(key, current);
                    }
                    int baseline = counterBaselines[key];
                    string val;
                    if (current >= baseline)
                    {
                        val = string.Format("{0}" ,current - baseline);
                    }
                    else
                    {
                        val = "Overflow";
                    }
                    ReplaceNewValue(device.mac , var.name , val);
                }
                else
                {
                    ReplaceNewValue(device.mac , var.name , var.value);
                }
                // Static columns stop being polled for this device once a non-empty value arrives,
                // so they are read once.
                if (!string.IsNullOrEmpty(var.value))
                {
                    if (!column.Dynamic)
                    {
                        pm.Poller.end_watch(device.ip, var.name);
                    }
                }
            }
        }
        /// <summary>
        /// Rewrites the status, IP and MAC cells of rows whose MAC appears in Devices; rows for
        /// devices no longer listed keep their last values.
        /// </summary>
        private void UpdateDefaultValue()
        {
            Device d = null;
            int valIndex;
            for (int i = 0; i < Devices.Count; ++i)
            {
                d = Devices[i];
                valIndex = GetValueIndex(d.mac);
                if (valIndex != -1)
                {
                    string status;
                    if (d.age < ageToDie)
                    {
                        status = CobramonApp.ActiveIcon;
                    }
                    else
                    {
                        status = CobramonApp.DeadIcon;
                    }
                    values[valIndex]["S"] = status;
                    values[valIndex]["IP Address"] = d.ip;
                    values[valIndex]["MAC Address"] = d.mac;
                }
            }            
        }
        /// <summary>
        /// Builds a placeholder with one blank per OID, separated by "/". One OID, or none, gives "
        /// ", and three give " / / ".
        /// </summary>
        private string GetOidsEmptyValue(List<string> oids)
        {
            StringBuilder emptyValue = null;
            string result = null;
            if (oids.Count <= 1)
            {
                result = " ";
                return result;
            }
            emptyValue = new StringBuilder();
            emptyValue.Append(" ");
            for (int i = 1; i < oids.Count; ++i)
            {
                emptyValue.Append("/ ");
            }
            result = emptyValue.ToString();
            return result;
        }
        /// <summary>
        /// Maps "MAC+OID" to the counter reading treated as zero for that device and OID.
        /// </summary>
        Dictionary<string , int> counterBaselines;
        private ObservableCollection<Dictionary<string,string>> values;
        private int ageToDie;
    }
}
