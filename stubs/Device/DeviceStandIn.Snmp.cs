// Stand-in for a CalriLix device: its SNMP v2c agent on UDP 161 of the device's address.
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CalriLix.Stubs.Snmp;

namespace CalriLix.Stubs.Device
{
    public partial class DeviceStandIn
    {
        volatile Socket o_snmp;
        Thread o_snmpThread;

        partial void StartSnmp()
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.Bind(new IPEndPoint(IPAddress.Parse(Address), 161));
            o_snmp = socket;
            o_clock.Start();
            o_snmpThread = new Thread(() => Serve(socket)) { IsBackground = true, Name = "SNMP agent " + Address };
            o_snmpThread.Start();
        }

        partial void StopSnmp()
        {
            Socket socket = o_snmp;
            if (socket == null)
                return;
            o_snmp = null;
            o_snmpThread.Join();
            socket.Close();
        }

        void Serve(Socket socket)
        {
            byte[] buffer = new byte[65536];
            while (o_snmp == socket)
            {
                if (!socket.Poll(50000, SelectMode.SelectRead))
                    continue;
                EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                try
                {
                    int n = socket.ReceiveFrom(buffer, ref from);
                    SnmpMessage request = SnmpMessage.Decode(buffer, n);
                    if (request != null && request.Version == 1)
                        socket.SendTo(Answer(request).Encode(), from);
                }
                catch (SocketException)
                {
                }
            }
        }

        /// <summary>
        /// Public may get, Private may get and set; any other request is answered with an error.
        /// </summary>
        internal SnmpMessage Answer(SnmpMessage request)
        {
            SnmpMessage answer = new SnmpMessage { Community = request.Community, Type = SnmpMessage.Response, RequestId = request.RequestId, Variables = request.Variables };
            bool get = request.Type == SnmpMessage.GetRequest, set = request.Type == SnmpMessage.SetRequest;
            // Any request other than get or set, such as GetNext or GetBulk, gets genErr (5) here,
            // where a v2c agent serves those too; an unknown community gets an authorizationError
            // (16) answer, where a v2c agent drops the message unanswered.
            if (!get && !set)
                answer.ErrorStatus = 5;
            else if (request.Community != "Private" && (set || request.Community != "Public"))
                answer.ErrorStatus = 16;
            else if (get)
                answer.Variables = request.Variables.Select(v => ReadValue(v.Oid) ?? new SnmpVariable(v.Oid, Missing(v.Oid), null)).ToList();
            else
                answer.ErrorStatus = WriteValues(request.Variables, out answer.ErrorIndex);
            return answer;
        }
    }
}
