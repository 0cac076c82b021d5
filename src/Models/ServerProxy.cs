/*
 * Plain holder for proxy settings: host, port, optional credentials and flags choosing whether to
 * use a proxy or the default one.
 */
namespace iQuoteSetup.Models
{
    public class ServerProxy
    {
        public string ProxyServer { get; set; }
        public int ProxyServerPort { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public bool UseProxy { get; set; }
        public bool UseDefaultProxy { get; set; }
        public bool RequiresAuthentication { get; set; }

    }
}
