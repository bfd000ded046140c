using AutoMate.Plugins.BrareRa.Actions;
using System;

namespace AutoMate.Plugins.BrareRa.Constructs
{
    /// <summary>
    /// This class encapsulates sessions.
    /// </summary>
    public class SessionConstruct : IDisposable
    {
        /// <summary>
        /// This method returns the host IP.
        /// </summary>
        public string IP { get; set; }
        /// <summary>
        /// This method returns the host Port.
        /// </summary>
        public string Port { get; set; }
        /// <summary>
        /// This method returns the current username.
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// This method returns the current password.
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// This method returns whether https is used.
        /// </summary>
        public bool UseHttps { get; set; }
        /// <summary>
        /// This method returns Proxy.
        /// </summary>
        public ProxyConstruct Proxy { get; set; }
        /// <summary>
        /// This method returns the protocol for http url.
        /// </summary>
        public string Protocol
        {
            // Includes the colon but no slashes, for example "http:" when UseHttps is false.
            get { return this.UseHttps ? "https:" : "http:"; }
        }
        /// <summary>
        /// Holds no resources, so calling it more than once has no effect.
        /// </summary>
        public void Dispose() { }
    }
}
