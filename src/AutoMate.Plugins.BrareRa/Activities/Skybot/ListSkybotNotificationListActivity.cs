/*
 * Lists Skybot notification lists into a workflow dataset. DescribeStep formats the Dataset name
 * and appends either the host IP or the session name according to HostTypeConnection. Run wraps
 * GetListOfNotificationLists in SkybotStep.Call, giving it the session and a filter built by
 * SkybotStep.Filter from the binder's ParamBinder. It then casts the result to List<string> and
 * writes it into RDataset with SkybotStep.WriteDataset and "Name".
 */
using System.Collections.Generic;
using AutoMate.Plugins.BrareRa.Actions;

namespace AutoMate.Plugins.BrareRa.Activities.Skybot
{
        /// <summary>
        /// Registered as list_notification under SkybotAction and bound to
        /// ListSkybotNotificationListBinder, which both DescribeStep and Run cast to.
        /// </summary>
        [ActivityMetadataAttribute(LabelResource = "ActivityLabelListNotificationSkybot", TitleResource = "ActivityTitleListNotificationSkybot", KeywordsResource = "KeywordsListNotificationSkybot", CategoryResource = "CategoryNotification",
                                   HelpId = 1005173, ResourceClass = typeof(AutoMate.Resources.Plugins.BrareRa.R))]
        [Activity(Id = "list_notification", BelongsTo = typeof(SkybotAction), BinderType = typeof(AutoMate.Plugins.BrareRa.Binders.Skybot.ListSkybotNotificationListBinder))]
        
    public class ListSkybotNotificationListActivity : ActivityInfo
    {
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            base.DeclareExceptions(exceptions);
        }

        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = args.Binder as Binders.Skybot.ListSkybotNotificationListBinder;
            var s = args.Builder;
            
            s.AppendFormat(Resources.Plugins.BrareRa.R.SkybotListNotification, binder.Dataset);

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
            var binder = genericBinder as Binders.Skybot.ListSkybotNotificationListBinder;

            // Call completes before WriteDataset runs, since its result is WriteDataset's third
            // argument.
            SkybotStep.WriteDataset(context, binder.RDataset, (List<string>)SkybotStep.Call(binder, context, (client, session) => client.GetListOfNotificationLists(SkybotStep.Filter(binder.ParamBinder), session)), "Name");
        }
    }

}
