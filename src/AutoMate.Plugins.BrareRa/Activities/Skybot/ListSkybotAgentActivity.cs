/*
 * Lists Skybot agents into a workflow dataset. DescribeStep names the target dataset and the
 * connection, host IP or session name. Run builds a filter with SkybotStep.Filter from
 * binder.ParamBinder and lets SkybotStep.Call pass it with the session to GetListOfAgents. It
 * casts the result to List<string> and has SkybotStep.WriteDataset store it in RDataset, passing
 * "Name" as the last argument.
 */
using System.Collections.Generic;
using AutoMate.Plugins.BrareRa.Actions;

namespace AutoMate.Plugins.BrareRa.Activities.Skybot
{
        [ActivityMetadataAttribute(LabelResource = "ActivityLabelListAgentSkybot", TitleResource = "ActivityTitleListAgentSkybot", KeywordsResource = "KeywordsListAgentSkybot", CategoryResource = "CategoryAgentQueue",
                                   HelpId = 1005170, ResourceClass = typeof(AutoMate.Resources.Plugins.BrareRa.R))]
        [Activity(Id = "list_agent", BelongsTo = typeof(SkybotAction), BinderType = typeof(AutoMate.Plugins.BrareRa.Binders.Skybot.ListSkybotAgentBinder))]
        
    public class ListSkybotAgentActivity : ActivityInfo
    {
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            base.DeclareExceptions(exceptions);
        }

        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = args.Binder as Binders.Skybot.ListSkybotAgentBinder;
            var s = args.Builder;
            
            s.AppendFormat(Resources.Plugins.BrareRa.R.SkybotListAgent, binder.Dataset);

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
            var binder = genericBinder as Binders.Skybot.ListSkybotAgentBinder;

            // The cast throws InvalidCastException unless Call returns a List<string> or null.
            // Filter runs inside the lambda, so it is evaluated only when Call invokes it.
            SkybotStep.WriteDataset(context, binder.RDataset, (List<string>)SkybotStep.Call(binder, context, (client, session) => client.GetListOfAgents(SkybotStep.Filter(binder.ParamBinder), session)), "Name");
        }
    }

}
