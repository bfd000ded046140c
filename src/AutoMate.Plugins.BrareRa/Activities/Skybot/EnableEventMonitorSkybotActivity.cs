/*
 * Enables a Skybot event monitor as a workflow step; it has the same shape as the disable step
 * apart from the client call. DescribeStep names the monitor and the connection target, host IP or
 * session name. Run lets SkybotStep.Call invoke EnableEventMonitor with REventMonitorName and the
 * session it provides.
 */
using System.Collections.Generic;
using AutoMate.Plugins.BrareRa.Actions;

namespace AutoMate.Plugins.BrareRa.Activities.Skybot
{
        [ActivityMetadataAttribute(LabelResource = "ActivityLabeleEnableEventMoniterSkybot", TitleResource = "ActivityTitleEnableEventMoniterSkybot", KeywordsResource = "KeywordsEnableEventMoniterSkybot", CategoryResource = "CategoryEventMonitor",
                                   HelpId = 1005161, ResourceClass = typeof(AutoMate.Resources.Plugins.BrareRa.R))]
        [Activity(Id = "enable_event_monitor", BelongsTo = typeof(SkybotAction), BinderType = typeof(AutoMate.Plugins.BrareRa.Binders.Skybot.EnableEventMonitorSkybotBinder))]
        
    public class EnableEventMonitorSkybotActivity : ActivityInfo
    {
        /// <summary>
        /// Only delegates to the base class; no step-specific exceptions are added.
        /// </summary>
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            base.DeclareExceptions(exceptions);
        }

        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = args.Binder as Binders.Skybot.EnableEventMonitorSkybotBinder;
            var s = args.Builder;
            
            s.AppendFormat(Resources.Plugins.BrareRa.R.SkybotEnableEventMonitor, binder.EventMonitorName);

            if (binder.HostTypeConnection == HostTypeConnection.Host)
            {
                s.AppendFormat(Resources.Plugins.BrareRa.R.ActivityHost, binder.IP);
            }
            else
            {
                s.AppendFormat(Resources.Plugins.BrareRa.R.ActivitySession, binder.SessionName);
            }
        }

        /// <summary>
        /// With a binder of another type the cast yields null, and the lambda's read of
        /// REventMonitorName throws whenever Call runs it.
        /// </summary>
        public override void Run(GenericBinder genericBinder, IContext context)
        {
            var binder = genericBinder as Binders.Skybot.EnableEventMonitorSkybotBinder;

            SkybotStep.Call(binder, context, (client, session) => client.EnableEventMonitor(binder.REventMonitorName, session));
        }
    }    

}
