/*
 * Name strings for plain and secured TCP.
 */
namespace Alrivel.Menhir.Net
{
    public class ProtocolNames
    {
        public const string Tcp = "tcp";
        public const string TcpSecure = "tcps";
    }
}
