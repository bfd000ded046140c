/*
 * Releases a Skybot job suite as a workflow step. DescribeStep writes the suite name followed by
 * either the IP or the session name, picked by HostTypeConnection. Run sends ReleaseJobSuite with
 * RJobSuiteName and the session through SkybotStep.Call and ignores whatever Call returns.
 */
using System.Collections.Generic;
using AutoMate.Plugins.BrareRa.Actions;

namespace AutoMate.Plugins.BrareRa.Activities.Skybot
{
        [ActivityMetadataAttribute(LabelResource = "ActivityLabelReleaseJobSuiteSkybot", TitleResource = "ActivityTitleReleaseJobSuiteSkybot", KeywordsResource = "KeywordsReleaseJobSuiteSkybot", CategoryResource = "CategoryJobSuite",   
                                   HelpId = 1005177, ResourceClass = typeof(AutoMate.Resources.Plugins.BrareRa.R))]
        [Activity(Id = "release_job_suite", BelongsTo = typeof(SkybotAction), BinderType = typeof(AutoMate.Plugins.BrareRa.Binders.Skybot.ReleaseSkybotJobSuiteBinder))]
        
    public class ReleaseSkybotJobSuiteActivity : ActivityInfo
    {
        /// <summary>
        /// Adds nothing to the base declaration, so only exceptions the base class lists are
        /// declared for this step.
        /// </summary>
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            base.DeclareExceptions(exceptions);
        }

        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = args.Binder as Binders.Skybot.ReleaseSkybotJobSuiteBinder;
            var s = args.Builder;
            
            s.AppendFormat(Resources.Plugins.BrareRa.R.SkybotReleaseJobSuite, binder.JobSuiteName);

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
            var binder = genericBinder as Binders.Skybot.ReleaseSkybotJobSuiteBinder;

            // The lambda receives its client and session from Call, so this method does not open a
            // connection itself.
            SkybotStep.Call(binder, context, (client, session) => client.ReleaseJobSuite(binder.RJobSuiteName, session));
        }
    }

}
