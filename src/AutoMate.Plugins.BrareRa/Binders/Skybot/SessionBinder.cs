using System;
using R = AutoMate.Resources.Plugins.BrareRa.R;

namespace AutoMate.Plugins.BrareRa.Binders.Skybot
{
	using Actions;
	using Exceptions;

	/// <summary>
	/// The base of every step binder but connect and close: a step runs on the session open under
	/// its session name, or on a host of its own (IP, PORT, USERNAME, Password, Https).
	/// </summary>
	public class SessionBinder : GenericBinder
	{
		private const string PHostTypeConnection = "CONNECTION", PIP = "IP", PPort = "PORT", PUserName = "USERNAME", PPassword = "Password", PUseHttps = "Https";

		private HostTypeConnection _HostTypeConnection;
		public HostTypeConnection HostTypeConnection {
			get { return _HostTypeConnection; }
			set { _HostTypeConnection = value; RaisePropertyChanged(PHostTypeConnection); }
		}

		private string _IP;
		public string IP {
			get { return _IP; }
			set { _IP = value; RaisePropertyChanged(PIP); }
		}

		private string _Port;
		public string Port {
			get { return _Port; }
			set { _Port = value; RaisePropertyChanged(PPort); }
		}

		private string _UserName;
		public string UserName {
			get { return _UserName; }
			set { _UserName = value; RaisePropertyChanged(PUserName); }
		}

		private string _Password;
		public string Password {
			get { return _Password; }
			set { _Password = value; RaisePropertyChanged(PPassword); }
		}

		private bool _UseHttps;
		public bool UseHttps {
			get { return _UseHttps; }
			set { _UseHttps = value; RaisePropertyChanged(PUseHttps); }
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

		/// <summary>
		/// The session that the step runs on: for a Session connection the one open under its
		/// session name, for a Host connection one of its own.
		/// </summary>
		public SkybotSessionConstruct GetSession(IContext context)
		{
			if (HostTypeConnection == HostTypeConnection.Session)
				return OpenSession(context, SessionName);
			return new SkybotSessionConstruct { IP = RIP, Port = RPort, UserName = RUserName, Password = Password, UseHttps = UseHttps };
		}

		/// <summary>
		/// The session open under a name in the running task.
		/// </summary>
		public static SkybotSessionConstruct OpenSession(IContext context, string sessionName)
		{
			IDisposable session;
			if (!context.Sessions.TryGetValue(sessionName, out session))
				throw new ActivityException(SkybotError.CoonectionNotValid, string.Format(R.SessionNotOpen, sessionName));
			return (SkybotSessionConstruct)session;
		}

		public override void Load(AmlParam p, IContext context)
		{
			base.Load(p, context);
			SessionName = context.Info.Action.GetSessionName(p);
			HostTypeConnection = p.GetEnum<HostTypeConnection>(PHostTypeConnection, HostTypeConnection.Session, false);
			if (HostTypeConnection == HostTypeConnection.Host)
			{
				IP = p.GetString(PIP);
				Port = p.GetString(PPort);
				UserName = p.GetString(PUserName);
				if (p.Has(PPassword))
					Password = LoadPasswordField(p, p.GetString(PPassword), context);
				UseHttps = p.GetBoolean(PUseHttps);
			}
		}

		public override void Save(AmlParam p, IContext context)
		{
			base.Save(p, context);
			context.Info.Action.SetSessionName(p, SessionName);
			p.Set(PHostTypeConnection, HostTypeConnection);
			if (HostTypeConnection == HostTypeConnection.Host)
			{
				p.Set(PIP, IP);
				p.Set(PPort, Port);
				p.Set(PUserName, UserName);
				if (!string.IsNullOrEmpty(Password))
					SetPasswordField(p, Password, PPassword, context);
				p.Set(PUseHttps, UseHttps);
			}
		}
	}
}
