/*
 * Registers a step under SkybotAction that lists running job suites into a dataset. DescribeStep
 * names the dataset and either the host IP or the session. Run passes the rows returned by
 * GetListOfRunningJobSuites, called through SkybotStep.Call, to SkybotStep.WriteDataset under
 * three fixed column names.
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
		LabelResource = nameof(R.ActivityLabelListRunningJobSuiteSkybot),
		TitleResource = nameof(R.ActivityTitleListRunningJobSuiteSkybot),
		KeywordsResource = nameof(R.KeywordsListRunningJobSuiteSkybot),
		CategoryResource = nameof(R.CategoryJobSuite),
		HelpId = 1005184,
		ResourceClass = typeof(R))]
	[Activity(
		Id = "list_running_job_suite",
		BelongsTo = typeof(SkybotAction),
		BinderType = typeof(ListRunningSkybotJobSuiteBinder))]
	public class ListRunningSkybotJobSuiteActivity : ActivityInfo
	{
		public override void DeclareExceptions(IList<AutoMateException> exceptions)
		{
			base.DeclareExceptions(exceptions);
		}
		
		public override void DescribeStep(DescribeStepArgs args)
		{
			var theBinder = args.Binder as ListRunningSkybotJobSuiteBinder;
			StringBuilder s = args.Builder;
			
			// Only the dataset name goes into the summary; the column layout is fixed in Run.
			s.AppendFormat(R.SkybotListRunningJobSuite, theBinder.Dataset);
			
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
			var theBinder = binder as ListRunningSkybotJobSuiteBinder;
			
			// RDataset is read before the remote call because C# evaluates arguments left to
			// right. The cast to List<List<string>> throws on any other non-null result, and the
			// columns are Name, InstanceID and ElapsedTime.
			SkybotStep.WriteDataset(context, theBinder.RDataset, (List<List<string>>)SkybotStep.Call(theBinder, context, (client, session) => client.GetListOfRunningJobSuites(null, session)), "Name", "InstanceID", "ElapsedTime");
		}
	}
}
