using AutoMate.Utilities.UI.Attributes;
using R = AutoMate.Resources.Plugins.BrareRa.R;

namespace AutoMate.Plugins.BrareRa
{
    /// <summary>
    /// Host or Session option.
    /// </summary>
    public enum HostTypeConnection
    {
        /// <summary>
        /// Host type.
        /// </summary>
        [EnumMarkupAttribute(ResourceClass = typeof(R), Parameter = "host")]
        Host,
        /// <summary>
        /// Session type.
        /// </summary>
        [EnumMarkupAttribute(ResourceClass = typeof(R), Parameter = "session")]
        Session
    }
}
