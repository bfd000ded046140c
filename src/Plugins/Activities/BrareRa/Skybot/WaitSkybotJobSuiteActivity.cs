/*
 * Waits for one running Skybot job suite instance and stores its status in a workflow variable. It
 * mirrors WaitSkybotJobActivity but calls WaitForJobSuite, passing RInstanceID and RTimeOut
 * through SkybotStep.Call and writing the string result to RResultVariable with
 * SkybotStep.SetVariable. DescribeStep shows the instance ID followed by the host IP or the
 * session name.
 */
using AutoMate.Common.Exceptions;
using AutoMate.Common.Modules.AMObject;
using AutoMate.Core.Exceptions;
using AutoMate.Core.Models;
using System.Collections.Generic;
using System.Text;
using AutoMate.Plugins.BrareRa.Actions;
using AutoMate.Plugins.BrareRa.Binders;
using AutoMate.Plugins.BrareRa.Binders.Skybot;
using AutoMate.Plugins.BrareRa.SkybotClient;
using AutoMate.Resources.Exceptions;
using AutoMate.Plugins.BrareRa.Constructs;
using R = AutoMate.Resources.Plugins.BrareRa.R;

namespace AutoMate.Plugins.BrareRa.Activities.Skybot
{
    /// <summary>
    /// The Id wait_job_suite and the CategoryJobSuite resource put this activity in the job suite
    /// group rather than the job group.
    /// </summary>
    [ActivityAttribute(Id = "wait_job_suite",
    BelongsTo = typeof(SkybotAction),
    BinderType = typeof(WaitSkybotJobSuiteBinder))]
    [Utilities.UI.Attributes.ActivityMetadataAttribute(LabelResource = "ActivityLabelWaitJobSuiteSkybot", TitleResource = "ActivityTitleWaitJobSuiteSkybot", KeywordsResource = "KeywordsWaitJobSuiteSkybot", CategoryResource = "CategoryJobSuite", HelpId = 1005183, ResourceClass = typeof(AutoMate.Resources.Plugins.BrareRa.R))]
    public class WaitSkybotJobSuiteActivity : ActivityInfo
    {
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            base.DeclareExceptions(exceptions);
        }
        public override void DescribeStep(DescribeStepArgs args)
        {
            WaitSkybotJobSuiteBinder theBinder = args.Binder as WaitSkybotJobSuiteBinder;

            StringBuilder theActivityDescription = args.Builder;
            theActivityDescription.AppendFormat(R.SkybotWaitJobSuite, theBinder.InstanceID);

            // Only Host shows the IP; Session, the only other value, shows the session name.
            if (theBinder.HostTypeConnection == HostTypeConnection.Host)
            {
                theActivityDescription.AppendFormat(R.ActivityHost, theBinder.IP);
            }
            else
            {
                theActivityDescription.AppendFormat(R.ActivitySession, theBinder.SessionName);
            }
        }

        public override void Run(GenericBinder binder, IContext context)
        {
            WaitSkybotJobSuiteBinder theBinder = binder as WaitSkybotJobSuiteBinder;

            // The returned object is cast to string before being stored, so a non-null result of
            // any other type throws InvalidCastException.
            SkybotStep.SetVariable(context, theBinder.RResultVariable, (string)SkybotStep.Call(theBinder, context, (theClient, theSession) => theClient.WaitForJobSuite(theBinder.RInstanceID, theBinder.RTimeOut, theSession)));
        }
    }
}
