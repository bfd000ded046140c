namespace AutoMate.Plugins.BrareRa.Binders.Skybot
{
    /// <summary>
    /// Holds the settings for running a job suite: the suite name, whether to wait, a timeout, and
    /// the variables that receive the result and the instance ID.
    /// </summary>
    public class RunSkybotJobSuiteBinder : SessionBinder
    {

        #region Private Members

        private string _JobSuiteName;
        /// <summary>
        /// TimeOut is kept as text so a mapped variable or expression can be entered, and it is
        /// converted only when the activity reads RTimeOut.
        /// </summary>
        private string _TimeOut;
        private bool _Wait;
        private string _ResultVariable;
        private string _InstanceIDVariable;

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
                RaisePropertyChanged(PJobSuiteName);
            }
        }
        /// <summary>
        /// Time Out 
        /// </summary>
        public string TimeOut
        {
            get { return _TimeOut; }
            set
            {
                _TimeOut = value;
                // Every P constant here is both the AML key and the change-notification name, so
                // each must keep matching its property name.
                RaisePropertyChanged(PTimeOut);
            }
        }
        /// <summary>
        /// Wait 
        /// </summary>
        public bool Wait
        {
            get { return _Wait; }
            set
            {
                _Wait = value;
                RaisePropertyChanged(PWait);
            }
        }
        /// <summary>
        /// Result Variable 
        /// </summary>
        public string ResultVariable
        {
            get { return _ResultVariable; }
            set
            {
                _ResultVariable = value;
                RaisePropertyChanged(PResultVariable);
            }
        }
        /// <summary>
        /// Instance ID Variable 
        /// </summary>
        public string InstanceIDVariable
        {
            get { return _InstanceIDVariable; }
            set
            {
                _InstanceIDVariable = value;
                RaisePropertyChanged(PInstanceIDVariable);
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
                if (string.IsNullOrWhiteSpace(JobSuiteName)) throw new MissingRequiredParameterException(PJobSuiteName);
                return JobSuiteName;
            }
        }
        /// <summary>
        /// Returns the TimeOut (account for empty values since any input can come in from a mapped variable)
        /// </summary>
        public int RTimeOut
        {
            get
            {
                // Only blank text throws here. Load fills a missing TimeOut with "0", which passes
                // this check and goes on to GetInt.
                if (string.IsNullOrWhiteSpace(TimeOut)) throw new MissingRequiredParameterException(PTimeOut);
                return GetInt(PTimeOut, TimeOut);
            }
        }
        #endregion

        #region Parameter Names

        private const string PJobSuiteName = "JobSuiteName";
        private const string PTimeOut = "TimeOut";
        private const string PWait = "Wait";
        private const string PResultVariable = "ResultVariable";
        private const string PInstanceIDVariable = "InstanceIDVariable";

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
            // The "0" default means a suite saved without a timeout still loads a non-blank value.
            TimeOut = p.GetString(PTimeOut, "0");
            Wait = p.GetBoolean(PWait);
            ResultVariable = p.GetString(PResultVariable);
            InstanceIDVariable = p.GetString(PInstanceIDVariable);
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
            // Wait and InstanceIDVariable are always written, whatever the other settings hold.
            p.Set(PWait, Wait);
            p.Set(PInstanceIDVariable, InstanceIDVariable);
            // ResultVariable and TimeOut are written only when Wait is true. Load still reads both
            // keys regardless of Wait.
            if (Wait)
            {
                p.Set(PResultVariable, ResultVariable);
                p.Set(PTimeOut, TimeOut);
            }
        }
        #endregion
    }

}
