using System.Collections.ObjectModel;
using AutoMate.Plugins.BrareRa.Binders.Skybot;

namespace AutoMate.Plugins.BrareRa.Binders
{
    /// <summary>
    /// Job IMulti object interface.
    /// </summary>
    public interface JobIMultiObjectBinder
    {
        /// <summary>
        /// Job parameters binder.
        /// </summary>
        ObservableCollection<JobParametersBinder> ParamBinder { get; }
    }
}
