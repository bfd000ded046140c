/*
 * Registers a step under SkybotAction that clones a notification list, configured by
 * CloneSkybotNotificationListBinder. DescribeStep appends the list name and then the connection
 * target. Run sends CloneNotificationList with the source and new names through SkybotStep.Call,
 * which supplies the client and session.
 */
using AutoMate.Plugins.BrareRa.Actions;
using R = AutoMate.Resources.Plugins.BrareRa.R;
using AutoMate.Plugins.BrareRa.Binders.Skybot;
using AutoMate.Plugins.BrareRa.Exceptions;
using System.Collections.Generic;
using System.Text;

namespace AutoMate.Plugins.BrareRa.Activities.Skybot
{
	[ActivityMetadata(
		LabelResource = nameof(R.ActivityLabelCloneNotificationSkybot),
		TitleResource = nameof(R.ActivityTitleCloneNotificationSkybot),
		KeywordsResource = nameof(R.KeywordsCloneNotificationSkybot),
		CategoryResource = nameof(R.CategoryNotification),
		HelpId = 1005153,
		ResourceClass = typeof(R))]
	[Activity(
		Id = "clone_notification",
		BelongsTo = typeof(SkybotAction),
		BinderType = typeof(CloneSkybotNotificationListBinder))]
	public class CloneSkybotNotificationListActivity : ActivityInfo
	{
		public override void DeclareExceptions(IList<AutoMateException> exceptions)
		{
			base.DeclareExceptions(exceptions);
		}
		
		public override void DescribeStep(DescribeStepArgs args)
		{
			var theBinder = args.Binder as CloneSkybotNotificationListBinder;
			StringBuilder s = args.Builder;
			
			s.AppendFormat(R.SkybotCloneNotificationList, theBinder.NotificationListName);
			
			// The choice rests only on HostTypeConnection: Host shows the IP, and every other
			// value shows the session name.
			if (theBinder.HostTypeConnection == HostTypeConnection.Host)
			{
				s.AppendFormat(R.ActivityHost, theBinder.IP);
			}
			else
			{
				s.AppendFormat(R.ActivitySession, theBinder.SessionName);
			}
		}
		
		public override void Run(GenericBinder binder, IContext context)
		{
			var theBinder = binder as CloneSkybotNotificationListBinder;
			
			// The step gives nothing back to the workflow, and the names are read when the
			// delegate runs, not when it is built.
			SkybotStep.Call(theBinder, context, (client, session) => client.CloneNotificationList(theBinder.RNotificationListName, theBinder.RNewNotificationListName, session));
		}
	}
}
