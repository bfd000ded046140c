// Stand-in for AutoMate's plug-in SDK (AutoMate itself can't be had): actions, activities and the
// running task that a step is loaded, described and run in.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using AutoMate.Common.Modules.AMObject;
using AutoMate.Core.Exceptions;

namespace AutoMate.Core.Models
{
    /// <summary>
    /// The category under which AutoMate lists an action.
    /// </summary>
    public enum ActionCategory
    {
        ApplicationIntegration
    }

    /// <summary>
    /// Marks an action: the tag of its AML element and the activity a step without ACTIVITY runs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ActionAttribute : Attribute
    {
        public string Tag { get; set; }
        public Type DefaultActivity { get; set; }
    }

    /// <summary>
    /// Marks an activity: its AML id, its action and the binder that holds a step's parameters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Id { get; set; }
        public Type BelongsTo { get; set; }
        public Type BinderType { get; set; }
    }

    /// <summary>
    /// An action: a family of activities under one AML tag.
    /// </summary>
    public abstract class ActionInfo
    {
        private const string PSession = "SESSION";

        public virtual void DeclareExceptions(IList<AutoMateException> exceptions) { }

        /// <summary>
        /// The action's activities, in the order AutoMate lists them.
        /// </summary>
        protected abstract Type[] GetActivityOrder();

        internal Type[] ActivityOrder => GetActivityOrder();

        /// <summary>
        /// The session that the step names; empty when it names none.
        /// </summary>
        public string GetSessionName(AmlParam p)
        {
            return p.GetString(PSession, string.Empty);
        }

        public void SetSessionName(AmlParam p, string sessionName)
        {
            p.Set(PSession, sessionName);
        }
    }

    /// <summary>
    /// One activity of an action.
    /// </summary>
    public abstract class ActivityInfo
    {
        public virtual void DeclareExceptions(IList<AutoMateException> exceptions) { }

        /// <summary>
        /// Writes the text that AutoMate shows for a step of this activity.
        /// </summary>
        public virtual void DescribeStep(DescribeStepArgs args) { }

        /// <summary>
        /// Runs a step of this activity with its loaded binder.
        /// </summary>
        public virtual void Run(GenericBinder binder, IContext context) { }
    }

    /// <summary>
    /// What DescribeStep writes from: the step's loaded binder, and the text built so far.
    /// </summary>
    public class DescribeStepArgs
    {
        public DescribeStepArgs(GenericBinder binder)
        {
            Binder = binder;
            Builder = new StringBuilder();
        }

        public GenericBinder Binder { get; }
        public StringBuilder Builder { get; }
    }

    /// <summary>
    /// The step being loaded or run, and the running task around it.
    /// </summary>
    public interface IContext
    {
        StepInfo Info { get; }

        /// <summary>
        /// The task's variables, by name.
        /// </summary>
        IDictionary<string, string> Variables { get; }

        /// <summary>
        /// The task's datasets: tables of named columns, by name.
        /// </summary>
        IDictionary<string, DataTable> Datasets { get; }

        /// <summary>
        /// The sessions that the task's steps opened, by name.
        /// </summary>
        IDictionary<string, IDisposable> Sessions { get; }
    }

    /// <summary>
    /// The running task that its steps share.
    /// </summary>
    public class TaskContext : IContext
    {
        public StepInfo Info { get; set; }
        public IDictionary<string, string> Variables { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public IDictionary<string, DataTable> Datasets { get; } = new Dictionary<string, DataTable>(StringComparer.OrdinalIgnoreCase);
        public IDictionary<string, IDisposable> Sessions { get; } = new Dictionary<string, IDisposable>(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// What AutoMate knows of the current step.
    /// </summary>
    public class StepInfo
    {
        public StepInfo(ActionInfo action)
        {
            Action = action;
        }

        public ActionInfo Action { get; }
    }
}
