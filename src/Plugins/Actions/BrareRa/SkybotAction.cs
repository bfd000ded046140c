/*
 * Registers the Skybot action with the host through its attributes, declares the exceptions its
 * activities may raise, fixes the order of its activities, and defines two data holders shared by
 * the client and the activities. A client call described by ISkybot returns a
 * SkybotResultConstruct, while a SkybotSessionConstruct carries connection and proxy settings.
 * CreateSkybotSessionActivity builds a session and stores it in the context's sessions under a
 * name, and EndSkybotSessionActivity takes it out by that name and disposes it.
 */
using AutoMate.Common.Exceptions;
using AutoMate.Common.Modules.AMObject;
using AutoMate.Core.Exceptions;
using AutoMate.Core.Models;
using System.Collections.Generic;
using AutoMate.Resources.Exceptions;
using AutoMate.Plugins.BrareRa.Binders;
using AutoMate.Plugins.BrareRa.SkybotClient;
using System;
using AutoMate.Plugins.BrareRa.Activities.Skybot;
using AutoMate.Plugins.BrareRa.Binders.Skybot;
using AutoMate.Plugins.BrareRa.Constructs;
using R = AutoMate.Resources.Plugins.BrareRa.R;

namespace AutoMate.Plugins.BrareRa.Actions
{
    /// <summary>
    /// The metadata values are resource keys looked up in the R class given as ResourceClass, and
    /// the action's default activity is the one that creates a session.
    /// </summary>
    [Utilities.UI.Attributes.ActionMetadataAttribute(TitleResource = "ActionTitleSkybot", DescriptionResource = "ActionDescriptionSkybot", HelpId = 1005150, KeywordsResource = "KeywordsSkybot", LicenseId = "3D7109B3-AB7B-41E7-9D9B-9FC7DF7C872B", Category = AutoMate.Core.Models.ActionCategory.ApplicationIntegration, ResourceClass = typeof(Resources.Plugins.BrareRa.R))]
    [ActionAttribute(Tag = "amskybot",
  DefaultActivity = typeof(CreateSkybotSessionActivity))]
    public class SkybotAction : ActionInfo
    {
       
        /// <summary>
        /// Base exceptions are added first, then three general ones, then seven ActivityException
        /// entries that pair a SkybotError code with a message resource. SkybotError starts at
        /// 50001 and counts up, so BadIP is 50002 and VariableNotExist is 50008.
        /// </summary>
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            base.DeclareExceptions(exceptions);
            exceptions.Add(new ActionNotSupportedException());
            exceptions.Add(new VariableNotFoundException());
            exceptions.Add(new VariableUpdateException());
            exceptions.Add(new ActivityException(SkybotError.BadIP, R.BadIP));
            exceptions.Add(new ActivityException(SkybotError.BadPort, R.BadPort));
            exceptions.Add(new ActivityException(SkybotError.WrongUser, R.WrongUser));
            exceptions.Add(new ActivityException(SkybotError.SkybotFailed, R.ErrorSkybotFailed));
            exceptions.Add(new ActivityException(SkybotError.JobNotExist, R.JobNotExist_f));
            exceptions.Add(new ActivityException(SkybotError.JobSuiteNotExist, R.JobsuiteNotExist_f));
            exceptions.Add(new ActivityException(SkybotError.VariableNotExist, R.VariableNotExist));
        }
        /// <summary>
        /// Returns a new array on each call, holding 35 activity types grouped as session, jobs,
        /// job suites, variables, agents, event monitors and notification lists.
        /// </summary>
        protected override Type[] GetActivityOrder()
        {
            return (new Type[] {
                typeof(CreateSkybotSessionActivity),
                typeof(EndSkybotSessionActivity),
                //Jobs
                typeof(RunSkybotJobActivity),
                typeof(WaitSkybotJobActivity),
                typeof(CloneSkybotJobActivity),
                typeof(HoldSkybotJobActivity),
                typeof(ReleaseSkybotJobActivity),
                typeof(DeleteSkybotJobActivity),
                typeof(GetSkybotJobActivity),
                typeof(ListSkybotJobActivity),
                typeof(ListRunningSkybotJobActivity),
                //JobSuites
                typeof(RunSkybotJobSuiteActivity),
                typeof(WaitSkybotJobSuiteActivity),
                typeof(CloneSkybotJobSuiteActivity),
                typeof(HoldSkybotJobSuiteActivity),
                typeof(ReleaseSkybotJobSuiteActivity),
                typeof(DeleteSkybotJobSuiteActivity),
                typeof(GetSkybotJobSuiteActivity),
                typeof(ListSkybotJobSuiteActivity),
                typeof(ListRunningSkybotJobSuiteActivity),
                //Variables
                typeof(UpdateSkybotVariableActivity),
                typeof(RenameSkybotVariableActivity),
                typeof(CloneSkybotVariableActivity),
                typeof(DeleteSkybotVariableActivity),
                typeof(GetSkybotVariableActivity),
                typeof(ListSkybotVariableActivity),
                //Agents
                typeof(HoldSkybotAgentQueueActivity),             
                typeof(ReleaseSkybotAgentQueueActivity),
                typeof(ListSkybotAgentActivity),
                //Event Monitors
                typeof(EnableEventMonitorSkybotActivity),
                typeof(DisableEventMonitorSkybotActivity),
                //Notification Lists
                typeof(CloneSkybotNotificationListActivity),
                typeof(DeleteSkybotNotificationListActivity),
                typeof(GetSkybotNotificationListActivity),
                typeof(ListSkybotNotificationListActivity),
            });
        }
    }
    /// <summary>
    /// Holds the outcome of one ISkybot call as an error flag, a message and an untyped value
    /// carrying the operation's payload.
    /// </summary>
    public class SkybotResultConstruct
    {
        /// <summary>
        /// A fresh result reads as a success with a non-null, empty message and no value, so a
        /// client only sets what differs.
        /// </summary>
        public SkybotResultConstruct()
        {
            Error = false;
            ErrorMessage = string.Empty;
            Value = null;
        }
        public bool Error { get; set; }
        public string ErrorMessage { get; set; }
        public object Value { get; set; }
    }

    /// <summary>
    /// Holds the connection settings for one named Skybot session; IP and Port are kept as strings,
    /// and Proxy stays null unless the session was created with an HTTP proxy.
    /// </summary>
    public class SkybotSessionConstruct : IDisposable
    {
        public string IP { get; set; }
        public string Port { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool UseHttps { get; set; }
        public ProxyConstruct Proxy { get; set; }

        /// <summary>
        /// Yields the scheme with its colon but no slashes: UseHttps true gives "https:" and false
        /// gives "http:".
        /// </summary>
        public string Protocol() { return this.UseHttps ? "https:" : "http:"; }
        /// <summary>
        /// Does nothing, because the object holds only plain settings; EndSkybotSessionActivity
        /// still calls it after removing the session.
        /// </summary>
        public void Dispose() { }
    }
}
