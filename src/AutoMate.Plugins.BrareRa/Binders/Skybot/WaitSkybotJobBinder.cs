/*
 * Holds an instance ID, a result variable and a timeout for a session-based step. The R-prefixed
 * getters throw MissingRequiredParameterException naming the key for blank values, and Load and
 * Save map each field to its AmlParam key after the base SessionBinder handling.
 */
using System.Text;

namespace AutoMate.Plugins.BrareRa.Binders.Skybot
{
	using Exceptions;

	public class WaitSkybotJobBinder : SessionBinder
	{
		private const string PInstanceID = "InstanceID";
		private string _InstanceID;
		public string InstanceID {
			get { return _InstanceID; }
			set { _InstanceID = value; RaisePropertyChanged(PInstanceID); }
		}

		private const string PResultVariable = "ResultVariable";
		private string _ResultVariable;
		public string ResultVariable {
			get { return _ResultVariable; }
			set { _ResultVariable = value; RaisePropertyChanged(PResultVariable); }
		}

		private const string PTimeOut = "TimeOut";
		private string _TimeOut;
		public string TimeOut {
			get { return _TimeOut; }
			set { _TimeOut = value; RaisePropertyChanged(PTimeOut); }
		}
		
		/// <summary>
		/// Whitespace-only IDs count as missing.
		/// </summary>
		public string RInstanceID {
			get {
				if (string.IsNullOrWhiteSpace(InstanceID)) throw new MissingRequiredParameterException(PInstanceID);
				return InstanceID;
			}
		}
		
		public string RResultVariable {
			get {
				if (string.IsNullOrWhiteSpace(ResultVariable)) throw new MissingRequiredParameterException(PResultVariable);
				return ResultVariable;
			}
		}
	
		/// <summary>
		/// Checks for blank text first, then converts it with GetInt, passing the key along with
		/// the text.
		/// </summary>
		public int RTimeOut {
			get {
				if (string.IsNullOrWhiteSpace(TimeOut)) throw new MissingRequiredParameterException(PTimeOut);
				return GetInt(PTimeOut, TimeOut);
			}
		}

		public override void Load(AmlParam p, IContext context)
		{
			base.Load(p, context);
			InstanceID = p.GetString(PInstanceID);
			ResultVariable = p.GetString(PResultVariable);
			// An absent timeout becomes "0", so RTimeOut finds it non-blank after Load.
			TimeOut = p.GetString(PTimeOut, "0");
		}

		public override void Save(AmlParam p, IContext context)
		{
			base.Save(p, context);
			// All three values are written unconditionally.
			p.Set(PInstanceID, InstanceID);
			p.Set(PResultVariable, ResultVariable);
			p.Set(PTimeOut, TimeOut);
		}
	}
}
