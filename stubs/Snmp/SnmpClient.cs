// Stand-in for the SNMP library the native code linked: a small SNMP v2c client.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace CalriLix.Stubs.Snmp
{
    /// <summary>
    /// Sends one GET or SET of several variables to one device. Each request returns 0, the
    /// device's error status (1 to 18), or Timeout when no answer came after the retries. Each
    /// request has its own socket, so several threads may send at once.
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
        public int Get(IList<SnmpVariable> variables)
        {
            return Send(SnmpMessage.GetRequest, ReadCommunity, variables.Select(v => new SnmpVariable(v.Oid, 5, null)), variables);
        }

        /// <summary>
        /// Writes every variable with its syntax and value.
        /// </summary>
        public int Set(IList<SnmpVariable> variables)
        {
            return Send(SnmpMessage.SetRequest, WriteCommunity, variables, null);
        }

        static int o_requestId = Environment.TickCount & 0xFFFFFF;

        /// <summary>
        /// Sends the request once and once more for each retry, each time waiting TimeoutMs for
        /// the answer with its request id; a get's answer fills answers in order.
        /// </summary>
        int Send(int type, string community, IEnumerable<SnmpVariable> variables, IList<SnmpVariable> answers)
        {
            IPAddress address;
            if (!IPAddress.TryParse(Address, out address))
                return Timeout;
            IPEndPoint device = new IPEndPoint(address, Port);
            SnmpMessage request = new SnmpMessage { Community = community, Type = type, RequestId = Interlocked.Increment(ref o_requestId) & int.MaxValue, Variables = variables.ToList() };
            byte[] data = request.Encode();
            byte[] buffer = new byte[65536];
            using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                socket.Bind(new IPEndPoint(IPAddress.Any, 0));
                for (int attempt = 0; attempt <= Math.Max(Retries, 0); attempt++)
                {
                    socket.SendTo(data, device);
                    Stopwatch waited = Stopwatch.StartNew();
                    for (long left; (left = TimeoutMs - waited.ElapsedMilliseconds) > 0;)
                    {
                        if (!socket.Poll((int)Math.Min(left * 1000, int.MaxValue), SelectMode.SelectRead))
                            break;
                        EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                        int n;
                        try
                        {
                            n = socket.ReceiveFrom(buffer, ref from);
                        }
                        catch (SocketException)
                        {
                            continue;
                        }
                        SnmpMessage answer = SnmpMessage.Decode(buffer, n);
                        if (answer == null || answer.Type != SnmpMessage.Response || answer.RequestId != request.RequestId || !from.Equals(device))
                            continue;
                        if (answer.ErrorStatus != 0)
                            return answer.ErrorStatus;
                        for (int i = 0; answers != null && i < answers.Count && i < answer.Variables.Count; i++)
                        {
                            answers[i].Syntax = answer.Variables[i].Syntax;
                            answers[i].Value = answer.Variables[i].Value;
                        }
                        return 0;
                    }
                }
            }
            return Timeout;
        }
    }
}
