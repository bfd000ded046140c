/*
 * Registers a clone-job-suite step under SkybotAction, with CloneSkybotJobSuiteBinder holding its
 * settings. DescribeStep builds the summary from the suite name plus either the host IP or the
 * session name. Run has SkybotStep.Call run CloneJobSuite from RJobSuiteName to RNewJobSuiteName.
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
		LabelResource = nameof(R.ActivityLabelCloneJobSuiteSkybot),
		TitleResource = nameof(R.ActivityTitleCloneJobSuiteSkybot),
		KeywordsResource = nameof(R.KeywordsCloneJobSuiteSkybot),
		CategoryResource = nameof(R.CategoryJobSuite),
		HelpId = 1005152,
		ResourceClass = typeof(R))]
	[Activity(
		Id = "clone_job_suite",
		BelongsTo = typeof(SkybotAction),
		BinderType = typeof(CloneSkybotJobSuiteBinder))]
	public class CloneSkybotJobSuiteActivity : ActivityInfo
	{
		/// <summary>
		/// Adds no exceptions of its own; the list holds whatever the base class declares.
		/// </summary>
		public override void DeclareExceptions(IList<AutoMateException> exceptions)
		{
			base.DeclareExceptions(exceptions);
		}
		
		public override void DescribeStep(DescribeStepArgs args)
		{
			// The as cast gives null for a binder of another type, which makes the reads below
			// throw NullReferenceException.
			var theBinder = args.Binder as CloneSkybotJobSuiteBinder;
			StringBuilder s = args.Builder;
			
			s.AppendFormat(R.SkybotCloneJobSuite, theBinder.JobSuiteName);
			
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
			var theBinder = binder as CloneSkybotJobSuiteBinder;
			
			SkybotStep.Call(theBinder, context, (client, session) => client.CloneJobSuite(theBinder.RJobSuiteName, theBinder.RNewJobSuiteName, session));
		}
	}
}
