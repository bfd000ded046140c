/*
 * Registers a clone-job step under SkybotAction, configured by CloneSkybotJobBinder. DescribeStep
 * writes a summary naming the job and where it connects. Run passes SkybotStep.Call a delegate
 * that clones RJobName to RNewJobName using the client and session handed to it.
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
		LabelResource = nameof(R.ActivityLabelCloneJobSkybot),
		TitleResource = nameof(R.ActivityTitleCloneJobSkybot),
		KeywordsResource = nameof(R.KeywordsCloneJobSkybot),
		CategoryResource = nameof(R.CategoryJob),
		HelpId = 1005151,
		ResourceClass = typeof(R))]
	[Activity(
		Id = "clone_job",
		BelongsTo = typeof(SkybotAction),
		BinderType = typeof(CloneSkybotJobBinder))]
	public class CloneSkybotJobActivity : ActivityInfo
	{
		public override void DeclareExceptions(IList<AutoMateException> exceptions)
		{
			base.DeclareExceptions(exceptions);
		}
		
		public override void DescribeStep(DescribeStepArgs args)
		{
			var theBinder = args.Binder as CloneSkybotJobBinder;
			StringBuilder s = args.Builder;
			
			s.AppendFormat(R.SkybotCloneJob, theBinder.JobName);
			
			// Only the Host value appends the IP; any other connection type appends the session
			// name instead.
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
			var theBinder = binder as CloneSkybotJobBinder;
			
			// The R-prefixed names are read inside the lambda, so they are evaluated only when
			// SkybotStep.Call invokes it.
			SkybotStep.Call(theBinder, context, (client, session) => client.CloneJob(theBinder.RJobName, theBinder.RNewJobName, session));
		}
	}
}
