using System.Collections.ObjectModel;
using AutoMate.Plugins.BrareRa.Binders.Skybot;

namespace AutoMate.Plugins.BrareRa.Binders
{
    /// <summary>
    /// Agent multi object binder interface.
    /// </summary>
    public interface AgentIMultiObjectBinder
    {
        /// <summary>
        /// Agent parameters.
        /// </summary>
        ObservableCollection<AgentParametersBinder> ParamBinder { get; }
    }
}
