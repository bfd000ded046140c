/*
 * Holds the connection settings for a session: host address, port, user name, password, HTTPS, and
 * an optional HTTP proxy with its own account. Load reads them from an AmlParam and Save writes
 * them back, leaving out values equal to their defaults so that a round trip restores them. The
 * ProxyType, EnableAuth and UseAuth setters cascade to keep the proxy authentication flags
 * consistent. The R-prefixed getters throw MissingRequiredParameterException, naming the key, when
 * a value is null, empty or whitespace.
 */
using System.Text;
using System;

namespace AutoMate.Plugins.BrareRa.Binders.Skybot
{
	using Exceptions;

	public class CreateSkybotSessionBinder : GenericBinder
	{
		private const string PIP = "IP", PPort = "PORT", PUserName = "USERNAME", PPassword = "Password";
		public const string 
			PUseHttps = "Https", 
			PProxyType = "PROXYTYPE", 
			PProxyPort = "PROXYPORT",
			PProxyServer = "PROXYSERVER", 
			PProxyUser = "PROXYUSERNAME", 
			PProxyPassword = "PROXYPASSWORD", 
			Default_ProxyPort = "808";

		private string _IP;
		public string IP {
			get { return _IP; }
			set { _IP = value; RaisePropertyChanged(PIP); }
		}

		private string _Port;
		public string Port {
			get { return _Port; }
			set { _Port = value; RaisePropertyChanged("Port"); }
		}		

		private string _UserName;
		public string UserName {
			get { return _UserName; }
			set { _UserName = value; RaisePropertyChanged("UserName"); }
		}

		private string _Password;
		public string Password {
			get { return _Password; }
			set { _Password = value; RaisePropertyChanged(PPassword); }
		}

		private bool _UseHttps;
		public bool UseHttps {
			get { return _UseHttps; }
			set { _UseHttps = value; RaisePropertyChanged("UseHttps"); }
		}

		private ProxyType _ProxyType;
		public ProxyType ProxyType {
			get { return _ProxyType; }
			set { 
				_ProxyType = value; 
				// The field is assigned before EnableAuth so that UseAuth, reached through
				// EnableAuth, tests the new type. For example, setting None makes EnableAuth
				// false, which clears UseAuth, which in turn clears EnableProxyAcct.
				if(_ProxyType != ProxyType.Default && _ProxyType != ProxyType.None)
					EnableAuth = true;
				else
					EnableAuth = false; 
				RaisePropertyChanged("ProxyType"); 
			}
		}

		private bool _UseAuth;
		public bool UseAuth {
			get { return _UseAuth; }
			set { 
				_UseAuth = value;
				// The account fields are enabled only when authentication is on and the type is
				// neither Default nor None.
				if(_UseAuth && ProxyType != ProxyType.Default && ProxyType != ProxyType.None)
					EnableProxyAcct = true;
				else
					EnableProxyAcct = false;
				RaisePropertyChanged("UseAuth"); 
			}
		}

		private bool _EnableAuth;
		public bool EnableAuth {
			get { return _EnableAuth; }
			set { 
				_EnableAuth = value;
				if(!_EnableAuth)
					UseAuth = false;
				RaisePropertyChanged("EnableAuth"); 
			}
		}

		private bool _EnableProxyAcct;
		public bool EnableProxyAcct {
			get { return _EnableProxyAcct; }
			set { _EnableProxyAcct = value; RaisePropertyChanged("EnableProxyAcct"); }
		}

		private string _ProxyServer;
		public string ProxyServer {
			get { return _ProxyServer; }
			set { _ProxyServer = value; RaisePropertyChanged("ProxyServer"); }
		}

		private string _ProxyUser;
		public string ProxyUser {
			get { return _ProxyUser; }
			set { _ProxyUser = value; RaisePropertyChanged("ProxyUser"); }
		}

		private string _ProxyPort;
		public string ProxyPort {
			get { return _ProxyPort; }
			set { _ProxyPort = value; RaisePropertyChanged("ProxyPort"); }
		}

		private string _ProxyPassword;
		public string ProxyPassword {
			get { return _ProxyPassword; }
			set { _ProxyPassword = value; RaisePropertyChanged("ProxyPassword"); }
		}

		
		public string RIP {
			get {
				if (string.IsNullOrWhiteSpace(IP)) throw new MissingRequiredParameterException(PIP);
				return IP;
			}
		}
				
		public string RPort {
			get {
				if (string.IsNullOrWhiteSpace(Port)) throw new MissingRequiredParameterException(PPort);
				return Port;
			}
		}
				
		public string RUserName {
			get {
				if (string.IsNullOrWhiteSpace(UserName)) throw new MissingRequiredParameterException(PUserName);
				return UserName;
			}
		}
				
		public string RProxyPort {
			get {
				if (string.IsNullOrWhiteSpace(ProxyPort)) throw new MissingRequiredParameterException(PProxyPort);
				return ProxyPort;
			}
		}		
		
		public override void Load(AmlParam p, IContext context)
		{
			base.Load(p, context);
			SessionName = context.Info.Action.GetSessionName(p);
			IP = p.GetString(PIP);
			Port = p.GetString(PPort);
			UserName = p.GetString(PUserName);
			// Without the key, Password keeps whatever value it already had.
			if (p.Has(PPassword))
				Password = LoadPasswordField(p, p.GetString(PPassword), context);
			UseHttps = p.GetBoolean(PUseHttps);
			ProxyType = p.GetEnum<ProxyType>(PProxyType, ProxyType.Default, false);
			// Proxy server, port and account are read only for Http; for other types those
			// properties keep their previous values.
			if(ProxyType == ProxyType.Http)
			{
				ProxyServer = p.GetString(PProxyServer);
				// Save leaves out a port of 808, so a missing key reads back as 808.
				ProxyPort = p.GetString(PProxyPort, Default_ProxyPort);
				// Both the user and the password key must be present to turn UseAuth on. ProxyType
				// is already set to Http above, so this UseAuth assignment enables the account
				// fields.
				if(p.Has(PProxyUser) && p.Has(PProxyPassword))
				{
					UseAuth = true;
					ProxyUser = p.GetString(PProxyUser);
					ProxyPassword = LoadPasswordField(p, p.GetString(PProxyPassword), context);
				}
			}
		}

		public override void Save(AmlParam p, IContext context)
		{
			base.Save(p, context);

			context.Info.Action.SetSessionName(p, SessionName);
			p.Set(PIP, IP);
			p.Set(PPort, Port);
			p.Set(PUserName, UserName);
			// An empty password is not written, and Load then skips the Password field.
			if (!string.IsNullOrEmpty(Password))
				SetPasswordField(p, Password, PPassword, context);
			p.Set(PUseHttps, UseHttps);
			// Default is not written; Load falls back to it when the key is missing.
			if(ProxyType != ProxyType.Default)
			{
				p.Set(PProxyType, ProxyType);
				if(ProxyType == ProxyType.Http)
				{
					p.Set(PProxyServer, ProxyServer);	
					// A blank port or a port of 808 is left out, so either one reloads as 808.
					if(!string.IsNullOrWhiteSpace(ProxyPort) && !ProxyPort.Equals(Default_ProxyPort))
					{
						p.Set(PProxyPort, ProxyPort);
					}
					// Writes the user and the password together, which matches Load needing both
					// keys to restore UseAuth.
					if(UseAuth)
					{	
						p.Set(PProxyUser, ProxyUser);
						SetPasswordField(p, ProxyPassword, PProxyPassword, context);
					}
				}
			}
		}
	}
}
