namespace AutoMate.Plugins.BrareRa
{
    /// <summary>
    /// Starts at 50001 like SkybotError, so the values coincide. For example, BadIP is 50002 in
    /// both.
    /// </summary>
    public enum UCError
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
        WrongUser
    }
}
