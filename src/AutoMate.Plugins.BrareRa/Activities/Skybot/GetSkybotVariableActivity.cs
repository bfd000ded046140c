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
			var p = args.Binder as GetSkybotVariableBinder;
			StringBuilder s = args.Builder;
			
			s.AppendFormat(R.SkybotGetVariable, p.VariableName, p.ResultVariable);
			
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
			var p = binder as GetSkybotVariableBinder;
			
			SkybotStep.SetVariable(context, p.RResultVariable, (string)SkybotStep.Call(p, context, (client, session) => client.GetVariableDefinition(p.RVariableName, session)));
		}
	}
}
