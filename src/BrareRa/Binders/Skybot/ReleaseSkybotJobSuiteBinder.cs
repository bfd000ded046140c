namespace AutoMate.Plugins.BrareRa.Binders.Skybot
{
    /// <summary>
    /// Holds the single job suite name for the release action. The UI edits JobSuiteName and the
    /// activity reads RJobSuiteName.
    /// </summary>
    public class ReleaseSkybotJobSuiteBinder : SessionBinder
    {

        #region Private Members

        private string _JobSuiteName;

        #endregion

        #region Properties Exposed to UI

        /// <summary>
        /// Job Suite Name
        /// </summary>
        public string JobSuiteName
        {
            get { return _JobSuiteName; }
            set
            {
                _JobSuiteName = value;
                // PJobSuiteName is also the change-notification name, so it must keep matching the
                // property name.
                RaisePropertyChanged(PJobSuiteName);
            }
        }

        #endregion

        #region Properties accessed in the activity

        /// <summary>
        /// Returns the JobSuiteName (account for empty values since any input can come in from a mapped variable)
        /// </summary>
        public string RJobSuiteName
        {
            get
            {
                // Rejects null, empty or whitespace-only names at run time, since a mapped
                // variable can resolve to blank. The exception carries the parameter key.
                if (string.IsNullOrWhiteSpace(JobSuiteName)) throw new MissingRequiredParameterException(PJobSuiteName);
                return JobSuiteName;
            }
        }
        #endregion

        #region Parameter Names

        /// <summary>
        /// This string is also the AML key, so renaming it stops previously saved values from
        /// loading.
        /// </summary>
        private const string PJobSuiteName = "JobSuiteName";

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
            JobSuiteName = p.GetString(PJobSuiteName);
        }

        /// <summary>
        /// Updates the given AML Parameter (the model) with the latest values from the UI
        /// </summary>
        /// <param name="p">the AML Parameter</param>
        /// <param name="context"></param>
        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PJobSuiteName, JobSuiteName);
        }
        #endregion
    }
}
