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
			var p = args.Binder as CloneSkybotNotificationListBinder;
			StringBuilder s = args.Builder;
			
			s.AppendFormat(R.SkybotCloneNotificationList, p.NotificationListName);
			
			if (p.HostTypeConnection == HostTypeConnection.Host)
			{
				s.AppendFormat(R.ActivityHost, p.IP);
			}
			else
			{
				s.AppendFormat(R.ActivitySession, p.SessionName);
			}
		}
		
		public override void Run(GenericBinder binder, IContext context)
		{
			var p = binder as CloneSkybotNotificationListBinder;
			
			SkybotStep.Call(p, context, (client, session) => client.CloneNotificationList(p.RNotificationListName, p.RNewNotificationListName, session));
		}
	}
}
