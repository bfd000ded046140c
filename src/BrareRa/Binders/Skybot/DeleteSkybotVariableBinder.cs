namespace AutoMate.Plugins.BrareRa.Binders.Skybot
{
    /// <summary>
    /// Holds the single variable name for the delete action. The UI edits VariableName and the
    /// activity reads RVariableName.
    /// </summary>
    public class DeleteSkybotVariableBinder :SessionBinder
    {

        #region Private Members

        private string _VariableName;

        #endregion

        #region Properties Exposed to UI

        /// <summary>
        /// Variable Name
        /// </summary>
        public string VariableName
        {
            get { return _VariableName; }
            set
            {
                _VariableName = value;
                // PVariableName is also the change-notification name, so it must keep matching the
                // property name.
                RaisePropertyChanged(PVariableName);
            }
        }

        #endregion

        #region Properties accessed in the activity

        /// <summary>
        /// Returns the VariableName (account for empty values since any input can come in from a mapped variable)
        /// </summary>
        public string RVariableName
        {
            get
            {
                // Rejects null, empty or whitespace-only names at run time, since a mapped
                // variable can resolve to blank. The exception carries the parameter key.
                if (string.IsNullOrWhiteSpace(VariableName)) throw new MissingRequiredParameterException(PVariableName);
                return VariableName;
            }
        }
        #endregion

        #region Parameter Names

        /// <summary>
        /// This string is also the AML key, so renaming it stops previously saved values from
        /// loading.
        /// </summary>
        private const string PVariableName = "VariableName";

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
            VariableName = p.GetString(PVariableName);
        }

        /// <summary>
        /// Updates the given AML Parameter (the model) with the latest values from the UI
        /// </summary>
        /// <param name="p">the AML Parameter</param>
        /// <param name="context"></param>
        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PVariableName, VariableName);
        }
        #endregion
    }
}
