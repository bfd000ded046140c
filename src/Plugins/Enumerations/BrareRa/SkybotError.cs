namespace AutoMate.Plugins.BrareRa
{
    /// <summary>
    /// Skybot errors
    /// </summary>
    public enum SkybotError
    {
        /// <summary>
        /// No connection
        /// </summary>
        CoonectionNotValid = 50001,

        /// <summary>
        /// Invalid IP
        /// </summary>
        BadIP,

        /// <summary>
        /// Invalid Port
        /// </summary>
        BadPort,

        /// <summary>
        /// Wrong user
        /// </summary>
        WrongUser,

        /// <summary>
        /// An unhandled skybot exception occurred
        /// </summary>
        SkybotFailed,

        /// <summary>
        /// Job does not exist
        /// </summary>
        JobNotExist,

        /// <summary>
        /// Job suite does not exist
        /// </summary>
        JobSuiteNotExist,

        /// <summary>
        /// Variable does not exist
        /// </summary>
        VariableNotExist
    }
}
