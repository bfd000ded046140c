/*
 * Describes a plugin to PluginInfo, overriding only its group name, which is read from
 * R.PluginGroup.
 */
using AutoMate.Utilities;
using AutoMate.Resources.Plugins.BrareRa;

namespace AutoMate.Plugins.BrareRa
{
    public class BrareRaPlugin : PluginInfo
    {
        public override string Group => R.PluginGroup;

        public BrareRaPlugin() : base()
        {

        }
    }
}
