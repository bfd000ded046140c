/*
 * Holds a step's JobName and NewJobName on top of the session or host settings of SessionBinder.
 * Load reads both from the step's AmlParam after the base load, and Save writes them after the
 * base save. Nothing is checked on load or save, so blank or null names are stored as they are.
 */
namespace AutoMate.Plugins.BrareRa.Binders.Skybot
{
	using Exceptions;

	public class CloneSkybotJobBinder : SessionBinder
	{
		private const string PJobName = "JobName";
		private string _JobName;
		public string JobName {
			get { return _JobName; }
			set { _JobName = value; RaisePropertyChanged(PJobName); }
		}
	
		private const string PNewJobName = "NewJobName";
		private string _NewJobName;
		public string NewJobName {
			get { return _NewJobName; }
			set { _NewJobName = value; RaisePropertyChanged(PNewJobName); }
		}
		
		public string RJobName {
			get {
				// Whitespace counts as missing: "  " throws with the key "JobName", though JobName
				// itself still returns "  ".
				if (string.IsNullOrWhiteSpace(JobName)) throw new MissingRequiredParameterException(PJobName);
				return JobName;
			}
		}
		
		public string RNewJobName {
			get {
				if (string.IsNullOrWhiteSpace(NewJobName)) throw new MissingRequiredParameterException(PNewJobName);
				return NewJobName;
			}
		}

		public override void Load(AmlParam p, IContext context)
		{
			base.Load(p, context);
			JobName = p.GetString(PJobName);
			NewJobName = p.GetString(PNewJobName);
		}

		public override void Save(AmlParam p, IContext context)
		{
			base.Save(p, context);
			p.Set(PJobName, JobName);
			p.Set(PNewJobName, NewJobName);
		}
	}
}
