namespace AutoMate.Plugins.BrareRa.Binders.Skybot
{
    /// <summary>
    /// Holds the single notification list name for the delete action. The UI edits
    /// NotificationListName and the activity reads RNotificationListName.
    /// </summary>
    public class DeleteSkybotNotificationListBinder : SessionBinder
    {

        #region Private Members

        private string _NotificationListName;

        #endregion

        #region Properties Exposed to UI

        /// <summary>
        /// Notification List Name
        /// </summary>
        public string NotificationListName
        {
            get { return _NotificationListName; }
            set
            {
                _NotificationListName = value;
                // PNotificationListName is also the change-notification name, so it must keep
                // matching the property name.
                RaisePropertyChanged(PNotificationListName);
            }
        }

        #endregion

        #region Properties accessed in the activity

        /// <summary>
        /// Returns the NotificationListName (account for empty values since any input can come in from a mapped variable)
        /// </summary>
        public string RNotificationListName
        {
            get
            {
                // Rejects null, empty or whitespace-only names at run time, since a mapped
                // variable can resolve to blank. The exception carries the parameter key.
                if (string.IsNullOrWhiteSpace(NotificationListName)) throw new MissingRequiredParameterException(PNotificationListName);
                return NotificationListName;
            }
        }
        #endregion

        #region Parameter Names

        /// <summary>
        /// This string is also the AML key, so renaming it stops previously saved values from
        /// loading.
        /// </summary>
        private const string PNotificationListName = "NotificationListName";

        #endregion

        #region Methods

        /// <summary>
        /// Initializes the Binder with the current parameters (the parameters are the model)
        /// </summary>
        /// <param name="p">The AML Parameter</param>
        /// <param name="context"> </param>
        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            NotificationListName = p.GetString(PNotificationListName);
        }

        /// <summary>
        /// Updates the given AML Parameter (the model) with the latest values from the UI
        /// </summary>
        /// <param name="p">the AML Parameter</param>
        /// <param name="context"></param>
        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PNotificationListName, NotificationListName);
        }
        #endregion
    }
}
