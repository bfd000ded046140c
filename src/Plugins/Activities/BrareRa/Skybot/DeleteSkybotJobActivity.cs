/*
 * Deletes one Skybot job by name, reached either directly by host or through a stored session. Run
 * hands SkybotStep.Call a lambda that receives a client and a session and calls DeleteJob, and it
 * ignores what Call returns.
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
    /// The Id delete_job identifies the activity, and BelongsTo ties it to SkybotAction, whose
    /// activity order lists it among the job activities.
    /// </summary>
    [ActivityAttribute(Id = "delete_job",
    BelongsTo = typeof(SkybotAction),
    BinderType = typeof(DeleteSkybotJobBinder))]
    [Utilities.UI.Attributes.ActivityMetadataAttribute(LabelResource = "ActivityLabelDeleteJobSkybot", TitleResource = "ActivityTitleDeleteJobSkybot", KeywordsResource = "KeywordsDeleteJobSkybot", CategoryResource = "CategoryJob", HelpId = 1005156, ResourceClass = typeof(AutoMate.Resources.Plugins.BrareRa.R))]
    public class DeleteSkybotJobActivity : ActivityInfo
    {
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            base.DeclareExceptions(exceptions);
        }
        /// <summary>
        /// The step text names the job and then the target: the host IP when HostTypeConnection is
        /// Host, otherwise the session name, since Session is the only other value.
        /// </summary>
        public override void DescribeStep(DescribeStepArgs args)
        {
            DeleteSkybotJobBinder theBinder = args.Binder as DeleteSkybotJobBinder;

            StringBuilder theActivityDescription = args.Builder;
            theActivityDescription.AppendFormat(R.SkybotDeleteJob, theBinder.JobName);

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
            DeleteSkybotJobBinder theBinder = binder as DeleteSkybotJobBinder;

            // The job name sent to the server is RJobName, while the description shows JobName;
            // nothing is stored in a variable afterwards.
            SkybotStep.Call(theBinder, context, (theClient, theSession) => theClient.DeleteJob(theBinder.RJobName, theSession));
        }
    }
}
