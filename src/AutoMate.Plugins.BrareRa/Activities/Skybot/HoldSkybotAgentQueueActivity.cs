/*
 * Puts a Skybot agent's queue on hold as a workflow step. DescribeStep formats AgentName into the
 * summary, followed by the host IP in host mode or the session name otherwise. Run gives
 * SkybotStep.Call a lambda that calls HoldAgentQueue with RAgentName and the session, and nothing
 * comes back to the workflow.
 */
using System.Collections.Generic;
using AutoMate.Plugins.BrareRa.Actions;

namespace AutoMate.Plugins.BrareRa.Activities.Skybot
{
        /// <summary>
        /// Declares the step id hold_agent_queue and its binder, HoldSkybotAgentQueueBinder.
        /// ReleaseSkybotAgentQueueActivity has the same shape, with ReleaseAgentQueue in place of
        /// HoldAgentQueue.
        /// </summary>
        [ActivityMetadataAttribute(LabelResource = "ActivityLabelHoldAgentQueueSkybot", TitleResource = "ActivityTitleHoldAgentQueueSkybot", KeywordsResource = "KeywordsHoldAgentQueueSkybot", CategoryResource = "CategoryAgentQueue",
                                   HelpId = 1005167, ResourceClass = typeof(AutoMate.Resources.Plugins.BrareRa.R))]
        [Activity(Id = "hold_agent_queue", BelongsTo = typeof(SkybotAction), BinderType = typeof(AutoMate.Plugins.BrareRa.Binders.Skybot.HoldSkybotAgentQueueBinder))]
        
    public class HoldSkybotAgentQueueActivity : ActivityInfo
    {
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            base.DeclareExceptions(exceptions);
        }

        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = args.Binder as Binders.Skybot.HoldSkybotAgentQueueBinder;
            var s = args.Builder;
            
            s.AppendFormat(Resources.Plugins.BrareRa.R.HoldSkybotAgentQueue, binder.AgentName);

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
            var binder = genericBinder as Binders.Skybot.HoldSkybotAgentQueueBinder;

            SkybotStep.Call(binder, context, (client, session) => client.HoldAgentQueue(binder.RAgentName, session));
        }
    }
}
