/*
 * Starts a Skybot job by name, records the returned instance IDs in a dataset and, when asked to
 * wait, waits for each instance in turn. Both the start and each wait go through SkybotStep.Call,
 * which supplies a client and a session for the binder. DescribeStep names the job and the host or
 * session.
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
    [ActivityAttribute(Id = "run_job",
    BelongsTo = typeof(SkybotAction),
    BinderType = typeof(RunSkybotJobBinder))]
    [Utilities.UI.Attributes.ActivityMetadataAttribute(LabelResource = "ActivityLabelRunJobSkybot", TitleResource = "ActivityTitleRunJobSkybot", KeywordsResource = "KeywordsRunJobSkybot", CategoryResource = "CategoryJob", HelpId = 1005179, ResourceClass = typeof(AutoMate.Resources.Plugins.BrareRa.R))]
    public class RunSkybotJobActivity : ActivityInfo
    {
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            base.DeclareExceptions(exceptions);
        }
        public override void DescribeStep(DescribeStepArgs args)
        {
            RunSkybotJobBinder theBinder = args.Binder as RunSkybotJobBinder;

            StringBuilder theActivityDescription = args.Builder;
            theActivityDescription.AppendFormat(R.SkybotRunJob, theBinder.JobName);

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
            RunSkybotJobBinder theBinder = binder as RunSkybotJobBinder;

            // The result of Call is cast to a list of instance ID strings, and Wait and RTimeOut
            // are also passed to RunJob itself.
            List<string> theRuns = (List<string>)SkybotStep.Call(theBinder, context, (theClient, theSession) => theClient.RunJob(theBinder.RJobName, theBinder.Wait, theBinder.RTimeOut, theSession));
            // The dataset, with one InstanceID column, is written before any waiting, so it holds
            // the IDs even when Wait is off.
            SkybotStep.WriteDataset(context, theBinder.InstanceIDsDataset, theRuns, "InstanceID");
            if (theBinder.Wait)
            {
                foreach (string theRun in theRuns)
                {
                    // Each instance gets its own wait with the full RTimeOut, so with three IDs
                    // the total wait can reach three timeouts.
                    string theStatus = (string)SkybotStep.Call(theBinder, context, (theClient, theSession) => theClient.WaitForJob(theRun, theBinder.RTimeOut, theSession));
                    // Each status overwrites ResultVariable, so after the loop it holds only the
                    // last instance's status.
                    SkybotStep.SetVariable(context, theBinder.ResultVariable, theStatus);
                }
            }
        }
    }
}
