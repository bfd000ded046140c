/*
 * Sets the value of a Skybot variable as a workflow step. DescribeStep formats only VariableName
 * into the summary, not the value, then the host IP or session name. Run lets SkybotStep.Call
 * invoke UpdateVariable with RVariableName, RValue and the session, in that order.
 */
using System.Collections.Generic;
using AutoMate.Plugins.BrareRa.Actions;



namespace AutoMate.Plugins.BrareRa.Activities.Skybot
{
        /// <summary>
        /// Registered as update_variable under SkybotAction. UpdateSkybotVariableBinder is the type
        /// both methods cast to, and any other binder type becomes null there.
        /// </summary>
        [ActivityMetadataAttribute(LabelResource = "ActivityLabelUpdateVariableSkybot", TitleResource = "ActivityTitleUpdateVariableSkybot", KeywordsResource = "KeywordsUpdateVariableSkybot", CategoryResource = "CategoryVariable",
                                   HelpId = 1005181, ResourceClass = typeof(AutoMate.Resources.Plugins.BrareRa.R))]
        [Activity(Id = "update_variable", BelongsTo = typeof(SkybotAction), BinderType = typeof(AutoMate.Plugins.BrareRa.Binders.Skybot.UpdateSkybotVariableBinder))]
        
    public class UpdateSkybotVariableActivity : ActivityInfo
    {
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            base.DeclareExceptions(exceptions);
         }

        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = args.Binder as Binders.Skybot.UpdateSkybotVariableBinder;
            var s = args.Builder;
            
            s.AppendFormat(Resources.Plugins.BrareRa.R.SkybotUpdateVariableName, binder.VariableName);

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
            var binder = genericBinder as Binders.Skybot.UpdateSkybotVariableBinder;

            // The return value of Call is dropped, so nothing is written back to the workflow.
            SkybotStep.Call(binder, context, (client, session) => client.UpdateVariable(binder.RVariableName, binder.RValue, session));
        }
    }
   
}
