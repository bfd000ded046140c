/*
 * Lists Skybot variables into a workflow dataset. DescribeStep's summary shows the dataset name,
 * then the host IP in Host mode or the session name in any other mode. Run evaluates
 * GetListOfVariables through SkybotStep.Call with a filter made by SkybotStep.Filter from
 * ParamBinder. It then passes the List<string> result to SkybotStep.WriteDataset for RDataset with
 * "Name".
 */
using System.Collections.Generic;
using AutoMate.Plugins.BrareRa.Actions;

namespace AutoMate.Plugins.BrareRa.Activities.Skybot
{
        [ActivityMetadataAttribute(LabelResource = "ActivityLabelListVariableSkybot", TitleResource = "ActivityTitleListVariableSkybot", KeywordsResource = "KeywordskybotVariable", CategoryResource = "CategoryVariable",
                                   HelpId = 1005174, ResourceClass = typeof(AutoMate.Resources.Plugins.BrareRa.R))]
        [Activity(Id = "list_variable", BelongsTo = typeof(SkybotAction), BinderType = typeof(AutoMate.Plugins.BrareRa.Binders.Skybot.ListSkybotVariableBinder))]
        
    public class ListSkybotVariableActivity : ActivityInfo
    {
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            base.DeclareExceptions(exceptions);
        }

        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = args.Binder as Binders.Skybot.ListSkybotVariableBinder;
            var s = args.Builder;
            
            s.AppendFormat(Resources.Plugins.BrareRa.R.SkybotListVariable, binder.Dataset);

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
            var binder = genericBinder as Binders.Skybot.ListSkybotVariableBinder;

            // The cast throws InvalidCastException for any non-list result, so WriteDataset is
            // then never reached.
            SkybotStep.WriteDataset(context, binder.RDataset, (List<string>)SkybotStep.Call(binder, context, (client, session) => client.GetListOfVariables(SkybotStep.Filter(binder.ParamBinder), session)), "Name");
        }
    }

}
