/*
 * Registers a rename-variable step under SkybotAction, configured by RenameSkybotVariableBinder.
 * DescribeStep appends the current variable name and either the host IP or the session name. Run
 * has SkybotStep.Call invoke RenameVariable from RVariableName to RNewVariableName with the client
 * and session it supplies.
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
		LabelResource = nameof(R.ActivityLabelRenameVariableSkybot),
		TitleResource = nameof(R.ActivityTitleRenameVariableSkybot),
		KeywordsResource = nameof(R.KeywordsRenameVariableSkybot),
		CategoryResource = nameof(R.CategoryVariable),
		HelpId = 1005178,
		ResourceClass = typeof(R))]
	[Activity(
		Id = "rename_variable",
		BelongsTo = typeof(SkybotAction),
		BinderType = typeof(RenameSkybotVariableBinder))]
	public class RenameSkybotVariableActivity : ActivityInfo
	{
		public override void DeclareExceptions(IList<AutoMateException> exceptions)
		{
			base.DeclareExceptions(exceptions);
		}
		
		public override void DescribeStep(DescribeStepArgs args)
		{
			var theBinder = args.Binder as RenameSkybotVariableBinder;
			StringBuilder s = args.Builder;
			
			// The summary shows the old name only; the new name appears nowhere in it.
			s.AppendFormat(R.SkybotRenameVariableName, theBinder.VariableName);
			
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
			var theBinder = binder as RenameSkybotVariableBinder;
			
			// The return value of the rename is ignored, so the step sets no workflow variable.
			SkybotStep.Call(theBinder, context, (client, session) => client.RenameVariable(theBinder.RVariableName, theBinder.RNewVariableName, session));
		}
	}
}
