// Stand-in for the SNMP library the native code linked: a small SNMP v2c client.
using System;
using System.Collections.Generic;

namespace CalriLix.Stubs.Snmp
{
    /// <summary>
    /// Sends one GET or SET of several variables to one device. Each request returns 0, the
    /// device's error status (1 to 18), or Timeout when no answer came after the retries.
    /// </summary>
    public class SnmpClient
    {
        public const int Timeout = -5;

        public SnmpClient(string address)
        {
            Address = address;
            Port = 161;
            ReadCommunity = "Public";
            WriteCommunity = "Private";
            TimeoutMs = 3000;
            Retries = 2;
        }

        public string Address;
        public int Port;
        public string ReadCommunity;
        public string WriteCommunity;
        public int TimeoutMs;
        public int Retries;

        /// <summary>
        /// Reads every variable's OID and puts each answer's syntax and value in it.
        /// </summary>
        public int Get(IList<SnmpVariable> variables) { throw new NotImplementedException(); }

        /// <summary>
        /// Writes every variable with its syntax and value.
        /// </summary>
        public int Set(IList<SnmpVariable> variables) { throw new NotImplementedException(); }
    }
}
