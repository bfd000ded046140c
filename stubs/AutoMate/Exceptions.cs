// Stand-in for AutoMate's plug-in SDK (AutoMate itself can't be had): the exceptions that a step
// declares and throws.
using System;

namespace AutoMate.Core.Exceptions
{
    /// <summary>
    /// The base of every error that fails a step.
    /// </summary>
    public class AutoMateException : Exception
    {
        public AutoMateException(string message) : base(message) { }
    }

    /// <summary>
    /// An error of an activity, with the activity's own error code.
    /// </summary>
    public class ActivityException : AutoMateException
    {
        public ActivityException(Enum code, string message) : base(message)
        {
            Code = code;
        }

        public Enum Code { get; }
    }
}

namespace AutoMate.Common.Exceptions
{
    using AutoMate.Core.Exceptions;

    /// <summary>
    /// The step names an action or activity that is not there.
    /// </summary>
    public class ActionNotSupportedException : AutoMateException
    {
        public ActionNotSupportedException() : base("The action or activity is not supported.") { }
    }
}

namespace AutoMate.Resources.Exceptions
{
    using AutoMate.Core.Exceptions;

    /// <summary>
    /// The step names a variable that the task does not have.
    /// </summary>
    public class VariableNotFoundException : AutoMateException
    {
        public VariableNotFoundException() : base("The variable does not exist.") { }
    }

    /// <summary>
    /// The step could not set a variable of the task.
    /// </summary>
    public class VariableUpdateException : AutoMateException
    {
        public VariableUpdateException() : base("The variable could not be updated.") { }
    }
}
