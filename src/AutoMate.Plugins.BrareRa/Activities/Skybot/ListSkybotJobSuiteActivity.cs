/*
 * Fills a workflow dataset with a filtered list of Skybot job suites. DescribeStep writes the
 * dataset and connection target into the step summary, choosing the host IP for Host connections
 * and the session name otherwise. In Run, the filter from SkybotStep.Filter(ParamBinder) and the
 * session go to GetListOfJobSuites through SkybotStep.Call. The result, cast to List<string>, is
 * written to RDataset by SkybotStep.WriteDataset with "Name".
 */
using System.Collections.Generic;
using AutoMate.Plugins.BrareRa.Actions;

namespace AutoMate.Plugins.BrareRa.Activities.Skybot
{
        [ActivityMetadataAttribute(LabelResource = "ActivityLabelListJobSuiteSkybot", TitleResource = "ActivityTitleListJobSuiteSkybot", KeywordsResource = "KeywordsListJobSuiteSkybot", CategoryResource = "CategoryJobSuite",
                                   HelpId = 1005171, ResourceClass = typeof(AutoMate.Resources.Plugins.BrareRa.R))]
        [Activity(Id = "list_job_suite", BelongsTo = typeof(SkybotAction), BinderType = typeof(AutoMate.Plugins.BrareRa.Binders.Skybot.ListSkybotJobSuiteBinder))]
        
    public class ListSkybotJobSuiteActivity : ActivityInfo
    {
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            base.DeclareExceptions(exceptions);
        }

        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = args.Binder as Binders.Skybot.ListSkybotJobSuiteBinder;
            var s = args.Builder;
            
            s.AppendFormat(Resources.Plugins.BrareRa.R.SkybotListJobSuite, binder.Dataset);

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
            var binder = genericBinder as Binders.Skybot.ListSkybotJobSuiteBinder;

            // A non-list result makes the cast throw, and a null result is passed on to
            // WriteDataset unchanged.
            SkybotStep.WriteDataset(context, binder.RDataset, (List<string>)SkybotStep.Call(binder, context, (client, session) => client.GetListOfJobSuites(SkybotStep.Filter(binder.ParamBinder), session)), "Name");
        }
    }

}
