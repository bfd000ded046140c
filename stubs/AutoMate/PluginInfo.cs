// Stand-in for AutoMate's plug-in SDK (AutoMate itself can't be had): the plug-in's entry type.
namespace AutoMate.Utilities
{
    /// <summary>
    /// A plug-in that AutoMate loads; its actions are the ActionInfo types of the same assembly.
    /// </summary>
    public abstract class PluginInfo
    {
        /// <summary>
        /// The group under which AutoMate lists the plug-in's actions.
        /// </summary>
        public abstract string Group { get; }
    }
}
