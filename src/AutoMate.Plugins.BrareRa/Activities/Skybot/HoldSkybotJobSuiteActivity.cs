/*
 * Holds a Skybot job suite as a workflow step. DescribeStep's description names the suite, then
 * adds the IP for a Host connection or the session name for any other connection type. Run passes
 * SkybotStep.Call a lambda that calls HoldJobSuite with RJobSuiteName and the session given to it.
 */
using System.Collections.Generic;
using AutoMate.Plugins.BrareRa.Actions;

namespace AutoMate.Plugins.BrareRa.Activities.Skybot
{
        [ActivityMetadataAttribute(LabelResource = "ActivityLabelHoldJobSuiteSkybot", TitleResource = "ActivityTitleHoldJobSuiteSkybot", KeywordsResource = "KeywordsHoldJobSuiteSkybot", CategoryResource = "CategoryJobSuite",
                                   HelpId = 1005169, ResourceClass = typeof(AutoMate.Resources.Plugins.BrareRa.R))]
        [Activity(Id = "hold_job_suite", BelongsTo = typeof(SkybotAction), BinderType = typeof(AutoMate.Plugins.BrareRa.Binders.Skybot.HoldSkybotJobSuiteBinder))]
        
    public class HoldSkybotJobSuiteActivity : ActivityInfo
    {
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            base.DeclareExceptions(exceptions);
        }

        public override void DescribeStep(DescribeStepArgs args)
        {
            // JobSuiteName feeds the description and RJobSuiteName feeds the call in Run. The cast
            // yields null for a binder of another type, and reading JobSuiteName then throws.
            var binder = args.Binder as Binders.Skybot.HoldSkybotJobSuiteBinder;
            var s = args.Builder;
            
            s.AppendFormat(Resources.Plugins.BrareRa.R.SkybotHoldJobSuite, binder.JobSuiteName);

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
            var binder = genericBinder as Binders.Skybot.HoldSkybotJobSuiteBinder;

            SkybotStep.Call(binder, context, (client, session) => client.HoldJobSuite(binder.RJobSuiteName, session));
        }
    }

}
