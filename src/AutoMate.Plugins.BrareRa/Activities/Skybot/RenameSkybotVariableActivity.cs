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
			var p = args.Binder as RenameSkybotVariableBinder;
			StringBuilder s = args.Builder;
			
			s.AppendFormat(R.SkybotRenameVariableName, p.VariableName);
			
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
			var p = binder as RenameSkybotVariableBinder;
			
			SkybotStep.Call(p, context, (client, session) => client.RenameVariable(p.RVariableName, p.RNewVariableName, session));
		}
	}
}
