// Stand-in for the service's client library, which can't be had. It serves only the local
// machine: its clients are this machine's processes and a client id is a process id. The
// service's elevation itself is not rebuilt.
using System;
using System.Diagnostics;
using System.Security;

namespace NetLimiter.Service
{
    public class NLClient
    {
        bool _connected;

        public void Connect(string hostName, ushort port, string userName, SecureString password)
        {
            if (hostName != null)
                throw new NotSupportedException("Only the local service is served");

            _connected = true;
        }

        public ClientInfo GetClientInfo(string clientId)
        {
            if (!_connected)
                throw new InvalidOperationException("Not connected");

            int processId = int.Parse(clientId);
            Process process;
            try
            {
                process = Process.GetProcessById(processId);
            }
            catch (ArgumentException)
            {
                return null;
            }

            using (process)
                return new ClientInfo { AppPath = process.MainModule.FileName, AppName = process.ProcessName };
        }

        public void Elevate(string clientId)
        {
            if (GetClientInfo(clientId) == null)
                throw new ArgumentException("No such client");
        }
    }
}
