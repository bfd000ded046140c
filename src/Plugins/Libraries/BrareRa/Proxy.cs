using System;

namespace AutoMate.Plugins.BrareRa.Constructs
{
    /// <summary>
    /// This class encapsulates Proxy settings.
    /// </summary>
    public class ProxyConstruct
    {
        /// <summary>
        /// This method returns the proxy server.
        /// </summary>
        public string Server { get; set; }
        /// <summary>
        /// This method returns the proxy type.
        /// </summary>
        public ProxyType Type { get; set; }
        /// <summary>
        /// This method returns the proxy username.
        /// </summary>
        public string Username { get; set; }
        /// <summary>
        /// This method returns the proxy password.
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// This method returns the proxy port.
        /// </summary>
        public int Port { get; set; }
    }
}
