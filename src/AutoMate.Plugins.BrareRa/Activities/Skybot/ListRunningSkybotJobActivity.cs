/*
 * Registers a step under SkybotAction that lists running jobs into a dataset. DescribeStep names
 * the dataset and the host or session. Run takes the rows that SkybotStep.Call returns from
 * GetListOfRunningJobs and hands them to SkybotStep.WriteDataset with three column names.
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
		LabelResource = nameof(R.ActivityLabelListRunningJobSkybot),
		TitleResource = nameof(R.ActivityTitleListRunningJobSkybot),
		KeywordsResource = nameof(R.KeywordsListRunningJobSkybot),
		CategoryResource = nameof(R.CategoryJob),
		HelpId = 1005185,
		ResourceClass = typeof(R))]
	[Activity(
		Id = "list_running_job",
		BelongsTo = typeof(SkybotAction),
		BinderType = typeof(ListRunningSkybotJobBinder))]
	public class ListRunningSkybotJobActivity : ActivityInfo
	{
		public override void DeclareExceptions(IList<AutoMateException> exceptions)
		{
			base.DeclareExceptions(exceptions);
		}
		
		public override void DescribeStep(DescribeStepArgs args)
		{
			var theBinder = args.Binder as ListRunningSkybotJobBinder;
			StringBuilder s = args.Builder;
			
			s.AppendFormat(R.SkybotListRunningJob, theBinder.Dataset);
			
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
			var theBinder = binder as ListRunningSkybotJobBinder;
			
			// The result must be a List<List<string>> or the cast throws. The columns are labelled
			// Name, InstanceID and ElapsedTime in that order, and null is passed as the first
			// argument of GetListOfRunningJobs.
			SkybotStep.WriteDataset(context, theBinder.RDataset, (List<List<string>>)SkybotStep.Call(theBinder, context, (client, session) => client.GetListOfRunningJobs(null, session)), "Name", "InstanceID", "ElapsedTime");
		}
	}
}
