/*
 * Carries a step's NotificationListName and NewNotificationListName over the connection settings
 * of SessionBinder. Load and Save copy both strings between the properties and the step's
 * AmlParam, and setting either property raises a change under its key. RNotificationListName and
 * RNewNotificationListName are where a blank name fails.
 */
namespace AutoMate.Plugins.BrareRa.Binders.Skybot
{
	using Exceptions;

	public class CloneSkybotNotificationListBinder : SessionBinder
	{
		private const string PNotificationListName = "NotificationListName";
		private string _NotificationListName;
		public string NotificationListName {
			get { return _NotificationListName; }
			set { _NotificationListName = value; RaisePropertyChanged(PNotificationListName); }
		}
	
		private const string PNewNotificationListName = "NewNotificationListName";
		private string _NewNotificationListName;
		public string NewNotificationListName {
			get { return _NewNotificationListName; }
			set { _NewNotificationListName = value; RaisePropertyChanged(PNewNotificationListName); }
		}
		
		public string RNotificationListName {
			get {
				if (string.IsNullOrWhiteSpace(NotificationListName)) throw new MissingRequiredParameterException(PNotificationListName);
				return NotificationListName;
			}
		}
		
		/// <summary>
		/// Null, empty and whitespace all throw MissingRequiredParameterException with
		/// "NewNotificationListName"; any other text is returned untrimmed.
		/// </summary>
		public string RNewNotificationListName {
			get {
				if (string.IsNullOrWhiteSpace(NewNotificationListName)) throw new MissingRequiredParameterException(PNewNotificationListName);
				return NewNotificationListName;
			}
		}

		public override void Load(AmlParam p, IContext context)
		{
			base.Load(p, context);
			NotificationListName = p.GetString(PNotificationListName);
			NewNotificationListName = p.GetString(PNewNotificationListName);
		}

		/// <summary>
		/// Values are written as they stand, without the checks of the R getters.
		/// </summary>
		public override void Save(AmlParam p, IContext context)
		{
			base.Save(p, context);
			p.Set(PNotificationListName, NotificationListName);
			p.Set(PNewNotificationListName, NewNotificationListName);
		}
	}
}
