using AutoMate.Utilities.UI.Attributes;
using R = AutoMate.Resources.Plugins.BrareRa.R;

namespace AutoMate.Plugins.BrareRa
{
    /// <summary>
    /// This enumeration represents the options for the proxy setting.
    /// </summary>
    public enum ProxyType
    {
        /// <summary>
        /// This method returns the Default option.
        /// </summary>
        [EnumMarkupAttribute(ResourceClass = typeof(R), LabelResource = "EnumLabelProxyDefault", Parameter = "default")]
        Default,
        /// <summary>
        /// This method returns the None option.
        /// </summary>
        [EnumMarkupAttribute(ResourceClass = typeof(R), LabelResource = "EnumLabelProxyNone", Parameter = "none")]
        None,
        /// <summary>
        /// This method returns the Http option.
        /// </summary>
        [EnumMarkupAttribute(ResourceClass = typeof(R), LabelResource = "EnumLabelProxyHttp", Parameter = "http")]
        Http
    }
}
