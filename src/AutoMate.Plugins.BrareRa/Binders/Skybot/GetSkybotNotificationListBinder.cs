/*
 * Carries a step's NotificationListName and ResultVariable over SessionBinder's connection
 * settings, moving both between the properties and the step's AmlParam in Load and Save after the
 * base call. Neither is checked on load or save. The R getters throw
 * MissingRequiredParameterException, naming the key, when the value is null, empty or whitespace.
 */
namespace AutoMate.Plugins.BrareRa.Binders.Skybot
{
	using Exceptions;

	public class GetSkybotNotificationListBinder : SessionBinder
	{
		private const string PNotificationListName = "NotificationListName";
		private string _NotificationListName;
		public string NotificationListName {
			get { return _NotificationListName; }
			set { _NotificationListName = value; RaisePropertyChanged(PNotificationListName); }
		}
	
		private const string PResultVariable = "ResultVariable";
		private string _ResultVariable;
		public string ResultVariable {
			get { return _ResultVariable; }
			set { _ResultVariable = value; RaisePropertyChanged(PResultVariable); }
		}
		
		public string RNotificationListName {
			get {
				if (string.IsNullOrWhiteSpace(NotificationListName)) throw new MissingRequiredParameterException(PNotificationListName);
				return NotificationListName;
			}
		}
		
		/// <summary>
		/// ResultVariable is required here, so a step that leaves it blank fails as soon as this
		/// getter is read.
		/// </summary>
		public string RResultVariable {
			get {
				if (string.IsNullOrWhiteSpace(ResultVariable)) throw new MissingRequiredParameterException(PResultVariable);
				return ResultVariable;
			}
		}

		public override void Load(AmlParam p, IContext context)
		{
			base.Load(p, context);
			NotificationListName = p.GetString(PNotificationListName);
			ResultVariable = p.GetString(PResultVariable);
		}

		public override void Save(AmlParam p, IContext context)
		{
			base.Save(p, context);
			p.Set(PNotificationListName, NotificationListName);
			p.Set(PResultVariable, ResultVariable);
		}
	}
}
