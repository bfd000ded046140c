/*
 * Holds the settings for starting a job in a session: the job name, whether to wait, a timeout, a
 * result variable and an instance ID dataset. Load and Save pair each value with an AmlParam key.
 * Save stores the timeout and the result variable only when Wait is set.
 */
using System.Text;

namespace AutoMate.Plugins.BrareRa.Binders.Skybot
{
	using Exceptions;

	public class RunSkybotJobBinder : SessionBinder
	{
		private const string PJobName = "JobName";
		private string _JobName;
		public string JobName {
			get { return _JobName; }
			set { _JobName = value; RaisePropertyChanged(PJobName); }
		}
		
		private const string PTimeOut = "TimeOut";
		private string _TimeOut;
		public string TimeOut {
			get { return _TimeOut; }
			set { _TimeOut = value; RaisePropertyChanged(PTimeOut); }
		}
		
		private const string PWait = "Wait";
		private bool _Wait;
		public bool Wait {
			get { return _Wait; }
			set { _Wait = value; RaisePropertyChanged(PWait); }
		}
		
		private const string PResultVariable = "ResultVariable";
		private string _ResultVariable;
		public string ResultVariable {
			get { return _ResultVariable; }
			set { _ResultVariable = value; RaisePropertyChanged(PResultVariable); }
		}

		private const string PInstanceIDVariable = "InstanceIDVariable";
		private const string PInstanceIDsDataset = "InstanceIDsDataset";
		private string _InstanceIDsDataset;
		public string InstanceIDsDataset {
			get { return _InstanceIDsDataset; }
			set { _InstanceIDsDataset = value; RaisePropertyChanged(PInstanceIDsDataset); }
		}
		
		public string RJobName {
			get {
				if (string.IsNullOrWhiteSpace(JobName)) throw new MissingRequiredParameterException(PJobName);
				return JobName;
			}
		}
	
		/// <summary>
		/// The blank check runs before GetInt converts the text, so a missing timeout reports the
		/// missing parameter rather than a conversion error.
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
			JobName = p.GetString(PJobName);
			// A missing timeout loads as "0", which passes the blank check in RTimeOut.
			TimeOut = p.GetString(PTimeOut, "0");
			Wait = p.GetBoolean(PWait);
			ResultVariable = p.GetString(PResultVariable);
			InstanceIDsDataset = p.GetString(PInstanceIDsDataset);
		}

		public override void Save(AmlParam p, IContext context)
		{
			base.Save(p, context);
			p.Set(PJobName, JobName);
			p.Set(PWait, Wait);
			p.Set(PInstanceIDsDataset, InstanceIDsDataset);
			// When Wait is false the timeout and result variable are not written, so after a
			// reload TimeOut is "0" again.
			if (Wait)
			{
				p.Set(PResultVariable, ResultVariable);
				p.Set(PTimeOut, TimeOut);
			}
		}
	}
}
