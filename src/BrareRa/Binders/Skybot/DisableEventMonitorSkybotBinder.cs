namespace AutoMate.Plugins.BrareRa.Binders.Skybot
{
    /// <summary>
    /// Holds the event monitor name for the disable action. The UI edits EventMonitorName and the
    /// activity reads REventMonitorName.
    /// </summary>
    public class DisableEventMonitorSkybotBinder : SessionBinder
    {

        #region Private Members

        private string _EventMonitorName;

        #endregion

        #region Properties Exposed to UI

        /// <summary>
        /// Event Monitor Name
        /// </summary>
        public string EventMonitorName
        {
            get { return _EventMonitorName; }
            set
            {
                _EventMonitorName = value;
                // PEventMonitorName is also the change-notification name, so it must keep matching
                // the property name.
                RaisePropertyChanged(PEventMonitorName);
            }
        }

        #endregion

        #region Properties accessed in the activity

        /// <summary>
        /// Returns the EventMonitorName (account for empty values since any input can come in from a mapped variable)
        /// </summary>
        public string REventMonitorName
        {
            get
            {
                // Rejects null, empty or whitespace-only names at run time, since a mapped
                // variable can resolve to blank. The exception carries the parameter key.
                if (string.IsNullOrWhiteSpace(EventMonitorName)) throw new MissingRequiredParameterException(PEventMonitorName);
                return EventMonitorName;
            }
        }
        #endregion

        #region Parameter Names

        /// <summary>
        /// This string is also the AML key, so renaming it stops previously saved values from
        /// loading.
        /// </summary>
        private const string PEventMonitorName = "EventMonitorName";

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
            EventMonitorName = p.GetString(PEventMonitorName);
        }

        /// <summary>
        /// Updates the given AML Parameter (the model) with the latest values from the UI
        /// </summary>
        /// <param name="p">the AML Parameter</param>
        /// <param name="context"></param>
        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PEventMonitorName, EventMonitorName);
        }
        #endregion
    }
}
