/*
 * Registers a clone-variable step under SkybotAction using CloneSkybotVariableBinder. DescribeStep
 * summarises the variable name and the target host or session. Run clones RVariableName into
 * RNewVariableName through the client and session that SkybotStep.Call passes to the delegate.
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
		LabelResource = nameof(R.ActivityLabelCloneVariableSkybot),
		TitleResource = nameof(R.ActivityTitleCloneVariableSkybot),
		KeywordsResource = nameof(R.KeywordsCloneVariableSkybot),
		CategoryResource = nameof(R.CategoryVariable),
		HelpId = 1005154,
		ResourceClass = typeof(R))]
	[Activity(
		Id = "clone_variable",
		BelongsTo = typeof(SkybotAction),
		BinderType = typeof(CloneSkybotVariableBinder))]
	public class CloneSkybotVariableActivity : ActivityInfo
	{
		public override void DeclareExceptions(IList<AutoMateException> exceptions)
		{
			base.DeclareExceptions(exceptions);
		}
		
		public override void DescribeStep(DescribeStepArgs args)
		{
			// Expects a CloneSkybotVariableBinder; the as cast leaves null for any other type, and
			// the first property read then fails.
			var theBinder = args.Binder as CloneSkybotVariableBinder;
			StringBuilder s = args.Builder;
			
			// The summary names only the source variable, not the new name.
			s.AppendFormat(R.SkybotCloneVariableName, theBinder.VariableName);
			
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
			var theBinder = binder as CloneSkybotVariableBinder;
			
			// The return value of Call is discarded, so this step stores nothing.
			SkybotStep.Call(theBinder, context, (client, session) => client.CloneVariable(theBinder.RVariableName, theBinder.RNewVariableName, session));
		}
	}
}
