/*
 * Deletes a Skybot job suite as one workflow step. DescribeStep writes a summary naming the suite,
 * then either the host IP or the session name. Run hands SkybotStep.Call a lambda that calls
 * DeleteJobSuite with the binder's RJobSuiteName and the session that Call supplies. Nothing is
 * returned or stored.
 */
using System.Collections.Generic;
using AutoMate.Plugins.BrareRa.Actions;

namespace AutoMate.Plugins.BrareRa.Activities.Skybot
{
        /// <summary>
        /// The Id and BinderType attributes pair this step with DeleteSkybotJobSuiteBinder, the
        /// type both methods cast to. With any other binder the as-cast yields null, and the first
        /// property read throws.
        /// </summary>
        [ActivityMetadataAttribute(LabelResource = "ActivityLabelDeleteJobSuiteSkybot", TitleResource = "ActivityTitleDeleteJobSuiteSkybot", KeywordsResource = "KeywordsDeleteJobSuiteSkybot", CategoryResource = "CategoryJobSuite",
                                   HelpId = 1005157, ResourceClass = typeof(AutoMate.Resources.Plugins.BrareRa.R))]
        [Activity(Id = "delete_job_suite", BelongsTo = typeof(SkybotAction), BinderType = typeof(AutoMate.Plugins.BrareRa.Binders.Skybot.DeleteSkybotJobSuiteBinder))]
        
    public class DeleteSkybotJobSuiteActivity : ActivityInfo
    {
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            base.DeclareExceptions(exceptions);
        }

        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = args.Binder as Binders.Skybot.DeleteSkybotJobSuiteBinder;
            var s = args.Builder;
            
            s.AppendFormat(Resources.Plugins.BrareRa.R.SkybotDeleteJobSuite, binder.JobSuiteName);

            // Only the Host value shows the IP; every other connection type falls through to the
            // session name.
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
            var binder = genericBinder as Binders.Skybot.DeleteSkybotJobSuiteBinder;

            SkybotStep.Call(binder, context, (client, session) => client.DeleteJobSuite(binder.RJobSuiteName, session));
        }
    }

}
