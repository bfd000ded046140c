/*
 * Releases a single Skybot job as a workflow step. DescribeStep names the job from JobName, then
 * the connection target: the host IP when HostTypeConnection is Host and the session name
 * otherwise. Run gives SkybotStep.Call a lambda that calls ReleaseJob with RJobName and the
 * session.
 */
using System.Collections.Generic;
using AutoMate.Plugins.BrareRa.Actions;

namespace AutoMate.Plugins.BrareRa.Activities.Skybot
{
        [ActivityMetadataAttribute(LabelResource = "ActivityLabelReleaseJobSkybot", TitleResource = "ActivityTitleReleaseJobSkybot", KeywordsResource = "KeywordsReleaseJobSkybot", CategoryResource = "CategoryJob",
                                   HelpId = 1005176, ResourceClass = typeof(AutoMate.Resources.Plugins.BrareRa.R))]
        [Activity(Id = "release_job", BelongsTo = typeof(SkybotAction), BinderType = typeof(AutoMate.Plugins.BrareRa.Binders.Skybot.ReleaseSkybotJobBinder))]
        
    public class ReleaseSkybotJobActivity : ActivityInfo
    {
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            base.DeclareExceptions(exceptions);
        }

        public override void DescribeStep(DescribeStepArgs args)
        {
            // A binder of any other type turns into null here, and the JobName read then throws.
            // Run has the same dependency on RJobName.
            var binder = args.Binder as Binders.Skybot.ReleaseSkybotJobBinder;
            var s = args.Builder;
            
            s.AppendFormat(Resources.Plugins.BrareRa.R.SkybotReleaseJob, binder.JobName);

            if (binder.HostTypeConnection == HostTypeConnection.Host)
            {
                s.AppendFormat(Resources.Plugins.BrareRa.R.ActivityHost, binder.IP);
            }
            else
            {
                s.AppendFormat(Resources.Plugins.BrareRa.R.ActivitySession, binder.SessionName);
            }
        }

        public override void Run(GenericBinder genericBinder, IContext context)
        {
            var binder = genericBinder as Binders.Skybot.ReleaseSkybotJobBinder;

            SkybotStep.Call(binder, context, (client, session) => client.ReleaseJob(binder.RJobName, session));
        }
    }

}
