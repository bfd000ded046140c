/*
 * Writes the list of Skybot jobs matching a filter into a workflow dataset. DescribeStep reports
 * the dataset name with the host IP or session name. Run builds the filter from ParamBinder via
 * SkybotStep.Filter and runs GetListOfJobs through SkybotStep.Call. It then hands the List<string>
 * result, with the string "Name", to SkybotStep.WriteDataset for RDataset.
 */
using System.Collections.Generic;
using AutoMate.Plugins.BrareRa.Actions;

namespace AutoMate.Plugins.BrareRa.Activities.Skybot
{
        [ActivityMetadataAttribute(LabelResource = "ActivityLabelListJobSkybot", TitleResource = "ActivityTitleListJobSkybot", KeywordsResource = "KeywordsListJobSkybot", CategoryResource = "CategoryJob",
                                   HelpId = 1005172, ResourceClass = typeof(AutoMate.Resources.Plugins.BrareRa.R))]
        [Activity(Id = "list_job", BelongsTo = typeof(SkybotAction), BinderType = typeof(AutoMate.Plugins.BrareRa.Binders.Skybot.ListSkybotJobBinder))]
        
    public class ListSkybotJobActivity : ActivityInfo
    {
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            base.DeclareExceptions(exceptions);
        }

        public override void DescribeStep(DescribeStepArgs args)
        {
            // The summary shows Dataset while Run writes to RDataset. The as-cast gives null for
            // other binder types, and only HostTypeConnection.Host selects the IP text below.
            var binder = args.Binder as Binders.Skybot.ListSkybotJobBinder;
            var s = args.Builder;
            
            s.AppendFormat(Resources.Plugins.BrareRa.R.SkybotListJob, binder.Dataset);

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
            var binder = genericBinder as Binders.Skybot.ListSkybotJobBinder;

            SkybotStep.WriteDataset(context, binder.RDataset, (List<string>)SkybotStep.Call(binder, context, (client, session) => client.GetListOfJobs(SkybotStep.Filter(binder.ParamBinder), session)), "Name");
        }
    }

}
