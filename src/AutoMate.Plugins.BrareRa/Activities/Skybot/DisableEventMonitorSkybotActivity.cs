/*
 * Disables a Skybot event monitor from a workflow. DescribeStep formats EventMonitorName into the
 * summary, then adds the host IP when the connection type is Host or the session name in any other
 * case. Run passes SkybotStep.Call a lambda that calls DisableEventMonitor with REventMonitorName
 * and the session handed to it, without using a result.
 */
using System.Collections.Generic;
using AutoMate.Plugins.BrareRa.Actions;

namespace AutoMate.Plugins.BrareRa.Activities.Skybot
{
        /// <summary>
        /// Id and BelongsTo register this as disable_event_monitor under SkybotAction.
        /// DisableEventMonitorSkybotBinder is the type both methods cast to.
        /// </summary>
        [ActivityMetadataAttribute(LabelResource = "ActivityLabeleDisableEventMoniterSkybot", TitleResource = "ActivityTitleDisableEventMoniterSkybot", KeywordsResource = "KeywordsDisableEventMoniterSkybot", CategoryResource = "CategoryEventMonitor",
                                   HelpId = 1005160, ResourceClass = typeof(AutoMate.Resources.Plugins.BrareRa.R))]
        [Activity(Id = "disable_event_monitor", BelongsTo = typeof(SkybotAction), BinderType = typeof(AutoMate.Plugins.BrareRa.Binders.Skybot.DisableEventMonitorSkybotBinder))]
        
    public class DisableEventMonitorSkybotActivity : ActivityInfo
    {
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            base.DeclareExceptions(exceptions);
        }

        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = args.Binder as Binders.Skybot.DisableEventMonitorSkybotBinder;
            var s = args.Builder;
            
            s.AppendFormat(Resources.Plugins.BrareRa.R.SkybotDisbleEventMonitor, binder.EventMonitorName);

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
            var binder = genericBinder as Binders.Skybot.DisableEventMonitorSkybotBinder;

            SkybotStep.Call(binder, context, (client, session) => client.DisableEventMonitor(binder.REventMonitorName, session));
        }
    }    

}
