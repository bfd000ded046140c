/*
 * Fetches a Skybot job's definition by name and saves it in a workflow variable. Run has
 * SkybotStep.Call invoke GetJobDefinition with a client and a session chosen for the binder, casts
 * the returned object to string and passes it to SkybotStep.SetVariable with RResultVariable.
 * DescribeStep names the job, the result variable and the host or session.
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
    [ActivityAttribute(Id = "get_job",
    BelongsTo = typeof(SkybotAction),
    BinderType = typeof(GetSkybotJobBinder))]
    [Utilities.UI.Attributes.ActivityMetadataAttribute(LabelResource = "ActivityLabelGetJobSkybot", TitleResource = "ActivityTitleGetJobSkybot", KeywordsResource = "KeywordsGetJobSkybot", CategoryResource = "CategoryJob", HelpId = 1005163, ResourceClass = typeof(AutoMate.Resources.Plugins.BrareRa.R))]
    public class GetSkybotJobActivity : ActivityInfo
    {
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            base.DeclareExceptions(exceptions);
        }
        public override void DescribeStep(DescribeStepArgs args)
        {
            GetSkybotJobBinder theBinder = args.Binder as GetSkybotJobBinder;

            StringBuilder theActivityDescription = args.Builder;
            // The job name and the result variable fill the first format, and the host-or-session
            // part that follows is chosen by HostTypeConnection.
            theActivityDescription.AppendFormat(R.SkybotGetJob, theBinder.JobName, theBinder.ResultVariable);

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
            GetSkybotJobBinder theBinder = binder as GetSkybotJobBinder;

            // The cast to string throws InvalidCastException if Call returns any other non-null
            // type, and a null result passes through as null.
            SkybotStep.SetVariable(context, theBinder.RResultVariable, (string)SkybotStep.Call(theBinder, context, (theClient, theSession) => theClient.GetJobDefinition(theBinder.RJobName, theSession)));
        }
    }
}
