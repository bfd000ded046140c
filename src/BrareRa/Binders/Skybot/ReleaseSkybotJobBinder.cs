namespace AutoMate.Plugins.BrareRa.Binders.Skybot
{
    /// <summary>
    /// Holds the single job name for the release action. The UI edits JobName and the activity
    /// reads RJobName.
    /// </summary>
    public class ReleaseSkybotJobBinder : SessionBinder
    {

        #region Private Members

        private string _JobName;

        #endregion

        #region Properties Exposed to UI

        /// <summary>
        /// JobName
        /// </summary>
        public string JobName
        {
            get { return _JobName; }
            set
            {
                _JobName = value;
                // PJobName is also the change-notification name, so it must keep matching the
                // property name.
                RaisePropertyChanged(PJobName);
            }
        }

        #endregion

        #region Properties accessed in the activity

        /// <summary>
        /// Returns the JobName (account for empty values since any input can come in from a mapped variable)
        /// </summary>
        public string RJobName
        {
            get
            {
                // Rejects null, empty or whitespace-only names at run time, since a mapped
                // variable can resolve to blank. The exception carries the parameter key.
                if (string.IsNullOrWhiteSpace(JobName)) throw new MissingRequiredParameterException(PJobName);
                return JobName;
            }
        }
        #endregion

        #region Parameter Names

        /// <summary>
        /// This string is also the AML key, so renaming it stops previously saved values from
        /// loading.
        /// </summary>
        private const string PJobName = "JobName";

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
            JobName = p.GetString(PJobName);
        }

        /// <summary>
        /// Updates the given AML Parameter (the model) with the latest values from the UI
        /// </summary>
        /// <param name="p">the AML Parameter</param>
        /// <param name="context"></param>
        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PJobName, JobName);
        }
        #endregion
    }
}
