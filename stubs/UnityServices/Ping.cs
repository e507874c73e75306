// Stand-in for UnityEngine.Ping (the Unity engine is not available here): a real ICMP echo, sent
// asynchronously, but only to this machine: an address that is not a loopback one is never sent to
// and stays unanswered (time -1). The game's setting (GameConfig networkConfig.pingAddress) names it.
using System.Net;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class Ping
    {
        public static int TimeoutMilliseconds = 2000;

        volatile bool _isDone;
        volatile int _time = -1;

        public Ping(string address)
        {
            ip = address;
            IPAddress parsed;
            if (!IPAddress.TryParse(address, out parsed) || !IPAddress.IsLoopback(parsed))
            {
                Debug.LogWarning("Ping to " + address + " not sent: only this machine may be reached");
                _isDone = true;
                return;
            }
            Task.Run(() => Send(parsed));
        }

        public bool isDone
        {
            get { return _isDone; }
        }

        // Round trip in milliseconds; -1 when unanswered.
        public int time
        {
            get { return _time; }
        }

        public string ip { get; private set; }

        async Task Send(IPAddress target)
        {
            try
            {
                using (var sender = new System.Net.NetworkInformation.Ping())
                {
                    var reply = await sender.SendPingAsync(target, TimeoutMilliseconds);
                    if (reply.Status == System.Net.NetworkInformation.IPStatus.Success)
                    {
                        _time = (int)reply.RoundtripTime;
                    }
                }
            }
            catch (System.Net.NetworkInformation.PingException)
            {
            }
            finally
            {
                _isDone = true;
            }
        }
    }
}
