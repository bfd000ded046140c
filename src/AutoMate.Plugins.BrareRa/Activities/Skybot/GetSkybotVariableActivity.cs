/*
 * Registers a step under SkybotAction that reads a variable definition and writes it into a
 * workflow variable. DescribeStep summarises the variable, the result variable and the connection
 * target. Run feeds the result of SkybotStep.Call, which runs GetVariableDefinition with the
 * client and session, into SkybotStep.SetVariable.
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
		LabelResource = nameof(R.ActivityLabelGetVariableSkybot),
		TitleResource = nameof(R.ActivityTitleGetVariableSkybot),
		KeywordsResource = nameof(R.KeywordsGetVariableSkybot),
		CategoryResource = nameof(R.CategoryVariable),
		HelpId = 1005166,
		ResourceClass = typeof(R))]
	[Activity(
		Id = "get_variable",
		BelongsTo = typeof(SkybotAction),
		BinderType = typeof(GetSkybotVariableBinder))]
	public class GetSkybotVariableActivity : ActivityInfo
	{
		public override void DeclareExceptions(IList<AutoMateException> exceptions)
		{
			base.DeclareExceptions(exceptions);
		}
		
		public override void DescribeStep(DescribeStepArgs args)
		{
			var theBinder = args.Binder as GetSkybotVariableBinder;
			StringBuilder s = args.Builder;
			
			s.AppendFormat(R.SkybotGetVariable, theBinder.VariableName, theBinder.ResultVariable);
			
			// Host shows the IP; any other HostTypeConnection value falls through to the session
			// name.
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
			var theBinder = binder as GetSkybotVariableBinder;
			
			// RResultVariable is evaluated first, so a failure reading it stops the step before
			// GetVariableDefinition runs; a non-string result makes the cast throw.
			SkybotStep.SetVariable(context, theBinder.RResultVariable, (string)SkybotStep.Call(theBinder, context, (client, session) => client.GetVariableDefinition(theBinder.RVariableName, session)));
		}
	}
}
