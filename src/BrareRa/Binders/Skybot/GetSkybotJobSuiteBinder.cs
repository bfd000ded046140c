namespace AutoMate.Plugins.BrareRa.Binders.Skybot
{
    /// <summary>
    /// Holds the job suite to look up and the name of the variable that receives the result. Both
    /// are required when the activity reads them.
    /// </summary>
    public class GetSkybotJobSuiteBinder : SessionBinder
    {

        #region Private Members

        private string _JobSuiteName;
        private string _ResultVariable;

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
        public string ResultVariable
        {
            get { return _ResultVariable; }
            set
            {
                _ResultVariable = value;
                // Same rule as above: PResultVariable must stay equal to the property name.
                RaisePropertyChanged(PResultVariable);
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
                // variable can resolve to blank.
                if (string.IsNullOrWhiteSpace(JobSuiteName)) throw new MissingRequiredParameterException(PJobSuiteName);
                return JobSuiteName;
            }
        }
        /// <summary>
        /// Returns the ResultVariabe (account for empty values since any input can come in from a mapped variable)
        /// </summary>
        public string RResultVariable
        {
            get
            {
                // The result variable is required too, and a blank value fails here before the
                // activity can write anything.
                if (string.IsNullOrWhiteSpace(ResultVariable)) throw new MissingRequiredParameterException(PResultVariable);
                return ResultVariable;
            }
        }
        #endregion

        #region Parameter Names

        /// <summary>
        /// These strings are both AML keys and notification names, so renaming either breaks
        /// loading of saved values and UI updates.
        /// </summary>
        private const string PJobSuiteName = "JobSuiteName";
        private const string PResultVariable = "ResultVariable";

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
            ResultVariable = p.GetString(PResultVariable);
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
            p.Set(PResultVariable, ResultVariable);
        }
        #endregion
    }
}
