/*
 * Holds the network settings as five strings: the static-addressing flag, address, mask, DNS
 * server and gateway. All five start empty, and ToString prints them one per line.
 */
using System.Text;

namespace OpenSunTracker.RestClient
{
    public class EthernetConfiguration
    {
        public EthernetConfiguration()
        {
            UseStatic = string.Empty;
            IP = string.Empty;
            Mask = string.Empty;
            Dns = string.Empty;
            Gateway = string.Empty;
        }

        /// <summary>
        /// The flag is kept as text rather than a bool, so whatever value it carries is stored
        /// unparsed.
        /// </summary>
        public string UseStatic { get; set; }
        public string IP { get; set; }
        public string Mask { get; set; }
        public string Dns { get; set; }
        public string Gateway { get; set; }


        public override string ToString()
        {
            var sb = new StringBuilder();
            // This leading empty line puts the fields under the "Ethernet:" label when
            // Configuration.ToString embeds this text.
            sb.AppendLine();
            sb.AppendLine("UseStatic: " + UseStatic);
            sb.AppendLine("IP: " + IP);
            sb.AppendLine("Mask: " + Mask);
            sb.AppendLine("Dns: " + Dns);
            sb.AppendLine("Gateway: "+ Gateway);

            return sb.ToString();
        }
    }
}
