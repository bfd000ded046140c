/*
 * Puts a named Skybot job on hold, reached by host or through a stored session. Run passes
 * SkybotStep.Call a lambda that calls HoldJob with RJobName and the supplied session, and it
 * discards the returned object. DescribeStep shows JobName and then the host IP or the session
 * name.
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
    /// The Id hold_job with BelongsTo SkybotAction attaches this activity to the Skybot action,
    /// whose activity order lists it among the job activities just before ReleaseSkybotJobActivity.
    /// </summary>
    [ActivityAttribute(Id = "hold_job",
    BelongsTo = typeof(SkybotAction),
    BinderType = typeof(HoldSkybotJobBinder))]
    [Utilities.UI.Attributes.ActivityMetadataAttribute(LabelResource = "ActivityLabelHoldJobSkybot", TitleResource = "ActivityTitleHoldJobSkybot", KeywordsResource = "KeywordsHoldJobSkybot", CategoryResource = "CategoryJob", HelpId = 1005168, ResourceClass = typeof(AutoMate.Resources.Plugins.BrareRa.R))]
    public class HoldSkybotJobActivity : ActivityInfo
    {
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            base.DeclareExceptions(exceptions);
        }
        /// <summary>
        /// Host shows the IP; any other HostTypeConnection value, which can only be Session, shows
        /// the session name.
        /// </summary>
        public override void DescribeStep(DescribeStepArgs args)
        {
            HoldSkybotJobBinder theBinder = args.Binder as HoldSkybotJobBinder;

            StringBuilder theActivityDescription = args.Builder;
            theActivityDescription.AppendFormat(R.SkybotHoldJob, theBinder.JobName);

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
            HoldSkybotJobBinder theBinder = binder as HoldSkybotJobBinder;

            // No variable is set here, and the result of Call is not read.
            SkybotStep.Call(theBinder, context, (theClient, theSession) => theClient.HoldJob(theBinder.RJobName, theSession));
        }
    }
}
