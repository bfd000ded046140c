/*
 * Registers a step under SkybotAction that fetches a notification list definition and stores it in
 * a workflow variable. DescribeStep names the list and the result variable, plus the host or
 * session. Run reads the definition through SkybotStep.Call, casts it to string and passes it to
 * SkybotStep.SetVariable.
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
		LabelResource = nameof(R.ActivityLabelGetNotificationListSkybot),
		TitleResource = nameof(R.ActivityTitleGetNotificationListSkybot),
		KeywordsResource = nameof(R.KeywordsGetNotificationListSkybot),
		CategoryResource = nameof(R.CategoryNotification),
		HelpId = 1005165,
		ResourceClass = typeof(R))]
	[Activity(
		Id = "get_notification",
		BelongsTo = typeof(SkybotAction),
		BinderType = typeof(GetSkybotNotificationListBinder))]
	public class GetSkybotNotificationListActivity : ActivityInfo
	{
		public override void DeclareExceptions(IList<AutoMateException> exceptions)
		{
			base.DeclareExceptions(exceptions);
		}
		
		public override void DescribeStep(DescribeStepArgs args)
		{
			var theBinder = args.Binder as GetSkybotNotificationListBinder;
			StringBuilder s = args.Builder;
			
			s.AppendFormat(R.SkybotGetNotificationListName, theBinder.NotificationListName, theBinder.ResultVariable);
			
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
			var theBinder = binder as GetSkybotNotificationListBinder;
			
			// Arguments are evaluated left to right, so RResultVariable is read before the remote
			// call runs. The (string) cast throws InvalidCastException if Call returns a
			// non-string object, while null passes through.
			SkybotStep.SetVariable(context, theBinder.RResultVariable, (string)SkybotStep.Call(theBinder, context, (client, session) => client.GetNotificationListDefinition(theBinder.RNotificationListName, session)));
		}
	}
}
