namespace AutoMate.Plugins.BrareRa.Binders.Skybot
{
    /// <summary>
    /// Holds the agent name for the hold-queue action. The UI edits AgentName and the activity
    /// reads RAgentName.
    /// </summary>
    public class HoldSkybotAgentQueueBinder : SessionBinder
    {

        #region Private Members

        private string _AgentName;

        #endregion

        #region Properties Exposed to UI

        /// <summary>
        /// AgentName
        /// </summary>
        public string AgentName
        {
            get { return _AgentName; }
            set
            {
                _AgentName = value;
                // PAgentName is also the change-notification name, so it must keep matching the
                // property name.
                RaisePropertyChanged(PAgentName);
            }
        }

        #endregion

        #region Properties accessed in the activity

        /// <summary>
        /// Returns the AgentName (account for empty values since any input can come in from a mapped variable)
        /// </summary>
        public string RAgentName
        {
            get
            {
                // Rejects null, empty or whitespace-only names at run time, since a mapped
                // variable can resolve to blank. The exception carries the parameter key.
                if (string.IsNullOrWhiteSpace(AgentName)) throw new MissingRequiredParameterException(PAgentName);
                return AgentName;
            }
        }
        #endregion

        #region Parameter Names

        /// <summary>
        /// This string is also the AML key, so renaming it stops previously saved values from
        /// loading.
        /// </summary>
        private const string PAgentName = "AgentName";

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
            AgentName = p.GetString(PAgentName);
        }

        /// <summary>
        /// Updates the given AML Parameter (the model) with the latest values from the UI
        /// </summary>
        /// <param name="p">the AML Parameter</param>
        /// <param name="context"></param>
        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PAgentName, AgentName);
        }
        #endregion
    }
}
