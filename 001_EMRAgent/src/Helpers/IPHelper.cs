/*
 * Finds this machine's first IPv4 address through a DNS lookup of its own host name, and its
 * public address through an external web service, using the internal address when the service
 * replies with nothing.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Serilog;

namespace EMRAgent.Helpers
{
    public static class IPHelper
    {
        /// <summary>
        ///  내부 주소 반환
        /// </summary>
        /// <returns></returns>
        public static string GetInternalIPAddress()
        {
            foreach (IPAddress ip in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    return ip.ToString();
                }
            }
            throw new Exception("No network adapters with an IPv4 address in the system!");

        }

        /// <summary>
        /// 외부 공인 IP 반환
        /// </summary>
        /// <returns></returns>
        public static string GetExternalIPAddress()
        {
            try
            {
                WebClient client = new WebClient();

                var externalIp = client.DownloadString("http://ipinfo.io/ip").Trim();

                if (string.IsNullOrWhiteSpace(externalIp))
                    externalIp = GetInternalIPAddress();

                return externalIp;
            }
            catch(Exception ex)
            {
                // Any exception, including one thrown by the internal-address fallback, is logged
                // and replaced by a fixed error text rather than an address.
                Log.Error(ex.ToString());
                return "공인 아이피 오류";
            }
        }
    }
}
