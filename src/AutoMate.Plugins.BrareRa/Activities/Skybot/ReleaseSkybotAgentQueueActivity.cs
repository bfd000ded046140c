/*
 * Releases a Skybot agent queue as a workflow step. DescribeStep formats AgentName into the
 * summary, adding the IP for Host connections or the session name for the rest. Run calls
 * ReleaseAgentQueue with RAgentName and the session by way of a lambda passed to SkybotStep.Call,
 * and keeps no result.
 */
using System.Collections.Generic;
using AutoMate.Plugins.BrareRa.Actions;

namespace AutoMate.Plugins.BrareRa.Activities.Skybot
{
        /// <summary>
        /// Registers release_agent_queue under SkybotAction with ReleaseSkybotAgentQueueBinder, the
        /// type Run and DescribeStep cast to. The hold_agent_queue step is built the same way.
        /// </summary>
        [ActivityMetadataAttribute(LabelResource = "ActivityLabelReleaseAgentQueueSkybot", TitleResource = "ActivityTitleReleaseAgentQueueSkybot", KeywordsResource = "KeywordsReleaseAgentQueueSkybot", CategoryResource = "CategoryAgentQueue",
                                   HelpId = 1005175, ResourceClass = typeof(AutoMate.Resources.Plugins.BrareRa.R))]
        [Activity(Id = "release_agent_queue", BelongsTo = typeof(SkybotAction), BinderType = typeof(AutoMate.Plugins.BrareRa.Binders.Skybot.ReleaseSkybotAgentQueueBinder))]
        
    public class ReleaseSkybotAgentQueueActivity : ActivityInfo
    {
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            base.DeclareExceptions(exceptions);
        }

        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = args.Binder as Binders.Skybot.ReleaseSkybotAgentQueueBinder;
            var s = args.Builder;
            
            s.AppendFormat(Resources.Plugins.BrareRa.R.ReleaseSkybotAgentQueue, binder.AgentName);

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
            var binder = genericBinder as Binders.Skybot.ReleaseSkybotAgentQueueBinder;

            SkybotStep.Call(binder, context, (client, session) => client.ReleaseAgentQueue(binder.RAgentName, session));
        }
    }

}
