/*
 * Carries a step's JobSuiteName and NewJobSuiteName. Load reads both from the AmlParam after
 * SessionBinder has loaded the connection fields, and Save writes them after the base has saved
 * those. The R getters give the values to callers that need one.
 */
namespace AutoMate.Plugins.BrareRa.Binders.Skybot
{
	using Exceptions;

	public class CloneSkybotJobSuiteBinder : SessionBinder
	{
		/// <summary>
		/// One constant is used three ways: as the AML key that Load reads and Save writes, as the
		/// property-changed name, and as the name in the missing-parameter message.
		/// </summary>
		private const string PJobSuiteName = "JobSuiteName";
		private string _JobSuiteName;
		public string JobSuiteName {
			get { return _JobSuiteName; }
			set { _JobSuiteName = value; RaisePropertyChanged(PJobSuiteName); }
		}
	
		private const string PNewJobSuiteName = "NewJobSuiteName";
		private string _NewJobSuiteName;
		public string NewJobSuiteName {
			get { return _NewJobSuiteName; }
			set { _NewJobSuiteName = value; RaisePropertyChanged(PNewJobSuiteName); }
		}
		
		public string RJobSuiteName {
			get {
				if (string.IsNullOrWhiteSpace(JobSuiteName)) throw new MissingRequiredParameterException(PJobSuiteName);
				return JobSuiteName;
			}
		}
		
		public string RNewJobSuiteName {
			get {
				if (string.IsNullOrWhiteSpace(NewJobSuiteName)) throw new MissingRequiredParameterException(PNewJobSuiteName);
				return NewJobSuiteName;
			}
		}

		public override void Load(AmlParam p, IContext context)
		{
			base.Load(p, context);
			JobSuiteName = p.GetString(PJobSuiteName);
			NewJobSuiteName = p.GetString(PNewJobSuiteName);
		}

		public override void Save(AmlParam p, IContext context)
		{
			base.Save(p, context);
			p.Set(PJobSuiteName, JobSuiteName);
			p.Set(PNewJobSuiteName, NewJobSuiteName);
		}
	}
}
