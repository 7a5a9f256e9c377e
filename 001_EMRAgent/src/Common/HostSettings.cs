/*
 * Holds a host address and port as strings; the CRM constructor picks a fixed API URL from the
 * service value, including for None.
 */
namespace EMRAgent.Common
{
    public class HostSettings
    {
        public string IP { get; set; }
        public string Port { get; set; }

        public bool IsFixedIP { get; set; }

        public HostSettings() { }

        public HostSettings(int port)
        {
            Port = port.ToString();
        }

        public HostSettings(EasyDeskService crm)
        {
            switch (crm)
            {
                case EasyDeskService.None:
                    IP = "https://api.crm-service.example/api";
                    break;
                case EasyDeskService.Torvevo:
                    IP = "https://www.crm-service.example/api";
                    break;
            }



        }


        /// <summary>
        /// With a URL in IP and no port, this yields the URL followed by a bare colon.
        /// </summary>
        public override string ToString()
        {
            return IP + ":" + Port;
        }
    }
}
