/*
 * Holds a job name and a result variable for a session-based step, loading and saving both under
 * fixed AmlParam keys after the base SessionBinder handling.
 */
using System.Text;

namespace AutoMate.Plugins.BrareRa.Binders.Skybot
{
	using Exceptions;

	public class GetSkybotJobBinder : SessionBinder
	{
		private const string PJobName = "JobName";
		private string _JobName;
		public string JobName {
			get { return _JobName; }
			set { _JobName = value; RaisePropertyChanged(PJobName); }
		}
	
		private const string PResultVariable = "ResultVariable";
		private string _ResultVariable;
		public string ResultVariable {
			get { return _ResultVariable; }
			set { _ResultVariable = value; RaisePropertyChanged(PResultVariable); }
		}
		
		/// <summary>
		/// Throws MissingRequiredParameterException with the key when the job name is null, empty
		/// or whitespace; RResultVariable does the same.
		/// </summary>
		public string RJobName {
			get {
				if (string.IsNullOrWhiteSpace(JobName)) throw new MissingRequiredParameterException(PJobName);
				return JobName;
			}
		}
		
		public string RResultVariable {
			get {
				if (string.IsNullOrWhiteSpace(ResultVariable)) throw new MissingRequiredParameterException(PResultVariable);
				return ResultVariable;
			}
		}

		public override void Load(AmlParam p, IContext context)
		{
			base.Load(p, context);
			JobName = p.GetString(PJobName);
			ResultVariable = p.GetString(PResultVariable);
		}

		public override void Save(AmlParam p, IContext context)
		{
			base.Save(p, context);
			// Both values are written on every save.
			p.Set(PJobName, JobName);
			p.Set(PResultVariable, ResultVariable);
		}
	}
}
