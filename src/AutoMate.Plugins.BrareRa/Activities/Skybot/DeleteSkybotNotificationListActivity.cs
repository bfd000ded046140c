/*
 * Removes a Skybot notification list as a workflow step. DescribeStep's summary joins the list
 * name with the connection target: the host IP in host mode and the session name otherwise. Run
 * routes the work through SkybotStep.Call, whose lambda calls DeleteNotificationList with
 * RNotificationListName and the session, and ignores the result.
 */
using System.Collections.Generic;
using AutoMate.Plugins.BrareRa.Actions;

namespace AutoMate.Plugins.BrareRa.Activities.Skybot
{
        [ActivityMetadataAttribute(LabelResource = "ActivityLabelDeleteNotificationSkybot", TitleResource = "ActivityTitleDeleteNotificationSkybot", KeywordsResource = "KeywordsDeleteNotificationSkybot", CategoryResource = "CategoryNotification",
                                   HelpId = 1005158, ResourceClass = typeof(AutoMate.Resources.Plugins.BrareRa.R))]
        [Activity(Id = "delete_notification", BelongsTo = typeof(SkybotAction), BinderType = typeof(AutoMate.Plugins.BrareRa.Binders.Skybot.DeleteSkybotNotificationListBinder))]
        
    public class DeleteSkybotNotificationListActivity : ActivityInfo
    {
        /// <summary>
        /// Only forwards to the base, so this step adds no exceptions of its own to the list.
        /// </summary>
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            base.DeclareExceptions(exceptions);
        }

        public override void DescribeStep(DescribeStepArgs args)
        {
            // The description reads NotificationListName while Run sends RNotificationListName.
            // The as-cast gives null for any other binder type, and the next read then throws.
            var binder = args.Binder as Binders.Skybot.DeleteSkybotNotificationListBinder;
            var s = args.Builder;
            
            s.AppendFormat(Resources.Plugins.BrareRa.R.SkybotDeleteNotificationListName, binder.NotificationListName);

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
            var binder = genericBinder as Binders.Skybot.DeleteSkybotNotificationListBinder;

            SkybotStep.Call(binder, context, (client, session) => client.DeleteNotificationList(binder.RNotificationListName, session));
        }
    }

}
