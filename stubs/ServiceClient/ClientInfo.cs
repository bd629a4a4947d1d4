// Stand-in for the service's client library, which can't be had: what the service knows of a client.

namespace NetLimiter.Service
{
    public class ClientInfo
    {
        public string AppPath { get; set; }
        public string AppName { get; set; }
    }
}
