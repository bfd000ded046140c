// Stand-in for AutoMate's plug-in SDK (AutoMate itself can't be had): the host's part that runs an
// AML step of a plug-in's action.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using AutoMate.Common.Exceptions;
using AutoMate.Common.Modules.AMObject;

namespace AutoMate.Core.Models
{
    /// <summary>
    /// Runs AML steps as AutoMate does: the element's tag names the action, its ACTIVITY the
    /// activity (the action's default when there is none), whose binder loads the parameters
    /// (each %name% replaced by that variable's value first); then the step is described and run.
    /// </summary>
    public class StepRunner
    {
        private readonly Dictionary<string, ActionInfo> actions = new Dictionary<string, ActionInfo>(StringComparer.OrdinalIgnoreCase);

        /// <param name="plugin">The plug-in assembly whose actions the steps use.</param>
        public StepRunner(Assembly plugin)
        {
            foreach (Type type in plugin.GetTypes().Where(t => t.IsSubclassOf(typeof(ActionInfo)) && !t.IsAbstract))
                actions[type.GetCustomAttribute<ActionAttribute>().Tag] = (ActionInfo)Activator.CreateInstance(type);
        }

        /// <param name="describe">Takes the step's description before the step runs.</param>
        public void Run(XElement step, TaskContext context, Action<string> describe)
        {
            if (!actions.TryGetValue(step.Name.LocalName, out ActionInfo action))
                throw new ActionNotSupportedException();
            var p = new AmlParam(step.Attributes().Select(a => new KeyValuePair<string, string>(a.Name.LocalName,
                Regex.Replace(a.Value, "%([^%]+)%", m => context.Variables.TryGetValue(m.Groups[1].Value, out string value) ? value : m.Value))));
            string id = p.GetString("ACTIVITY");
            Type activityType = id == null
                ? action.GetType().GetCustomAttribute<ActionAttribute>().DefaultActivity
                : action.ActivityOrder.FirstOrDefault(t => string.Equals(t.GetCustomAttribute<ActivityAttribute>().Id, id, StringComparison.OrdinalIgnoreCase));
            if (activityType == null)
                throw new ActionNotSupportedException();

            var activity = (ActivityInfo)Activator.CreateInstance(activityType);
            var binder = (GenericBinder)Activator.CreateInstance(activityType.GetCustomAttribute<ActivityAttribute>().BinderType);
            context.Info = new StepInfo(action);
            binder.Load(p, context);
            var args = new DescribeStepArgs(binder);
            activity.DescribeStep(args);
            describe(args.Builder.ToString());
            activity.Run(binder, context);
        }
    }
}
