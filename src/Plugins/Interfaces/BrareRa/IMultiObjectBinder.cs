/*
 * Declares a binder that exposes its parameters as an observable ParametersBinder collection.
 */
using System.Collections.ObjectModel;
using AutoMate.Plugins.BrareRa.Binders.Skybot;

namespace AutoMate.Plugins.BrareRa.Binders
{
    public interface IMultiObjectBinder
    {
        ObservableCollection<ParametersBinder> ParamBinder { get; }
    }
}
