/*
 * Waits for one running Skybot job instance and saves its status in a workflow variable. Run
 * passes RInstanceID and RTimeOut to WaitForJob through SkybotStep.Call, which supplies the client
 * and the session, then casts the result to string and stores it with SkybotStep.SetVariable under
 * RResultVariable. DescribeStep names the instance and then the host or session.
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
    [ActivityAttribute(Id = "wait_job",
    BelongsTo = typeof(SkybotAction),
    BinderType = typeof(WaitSkybotJobBinder))]
    [Utilities.UI.Attributes.ActivityMetadataAttribute(LabelResource = "ActivityLabelWaitJobSkybot", TitleResource = "ActivityTitleWaitJobSkybot", KeywordsResource = "KeywordsWaitJobSkybot", CategoryResource = "CategoryJob", HelpId = 1005182, ResourceClass = typeof(AutoMate.Resources.Plugins.BrareRa.R))]
    public class WaitSkybotJobActivity : ActivityInfo
    {
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            base.DeclareExceptions(exceptions);
        }
        public override void DescribeStep(DescribeStepArgs args)
        {
            WaitSkybotJobBinder theBinder = args.Binder as WaitSkybotJobBinder;

            StringBuilder theActivityDescription = args.Builder;
            // The step text uses InstanceID, the same kind of ID that RunSkybotJobActivity writes
            // to its InstanceID dataset column.
            theActivityDescription.AppendFormat(R.SkybotWaitJob, theBinder.InstanceID);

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
            WaitSkybotJobBinder theBinder = binder as WaitSkybotJobBinder;

            // The result is cast to string, so a non-string result throws InvalidCastException and
            // null is stored as null; unlike RunSkybotJobActivity, this waits on only one
            // instance.
            SkybotStep.SetVariable(context, theBinder.RResultVariable, (string)SkybotStep.Call(theBinder, context, (theClient, theSession) => theClient.WaitForJob(theBinder.RInstanceID, theBinder.RTimeOut, theSession)));
        }
    }
}
