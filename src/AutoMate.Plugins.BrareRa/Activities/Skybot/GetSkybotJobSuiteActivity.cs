/*
 * Fetches a Skybot job suite definition into a workflow variable. DescribeStep formats the suite
 * name and the result variable into one summary string, then adds the host IP or session name. Run
 * asks SkybotStep.Call to run GetJobSuiteDefinition with RJobSuiteName and the session. It casts
 * the returned object to string and stores it through SkybotStep.SetVariable under
 * RResultVariable.
 */
using System.Collections.Generic;
using AutoMate.Plugins.BrareRa.Actions;

namespace AutoMate.Plugins.BrareRa.Activities.Skybot
{
        [ActivityMetadataAttribute(LabelResource = "ActivityLabelGetJobSuiteSkybot", TitleResource = "ActivityTitleGetJobSuiteSkybot", KeywordsResource = "KeywordsGetJobSuiteSkybot", CategoryResource = "CategoryJobSuite",
                                   HelpId = 1005164, ResourceClass = typeof(AutoMate.Resources.Plugins.BrareRa.R))]
        [Activity(Id = "get_job_suite", BelongsTo = typeof(SkybotAction), BinderType = typeof(AutoMate.Plugins.BrareRa.Binders.Skybot.GetSkybotJobSuiteBinder))]
        
    public class GetSkybotJobSuiteActivity : ActivityInfo
    {
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            base.DeclareExceptions(exceptions);
        }

        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = args.Binder as Binders.Skybot.GetSkybotJobSuiteBinder;
            var s = args.Builder;
            
            // Two values are passed to this format: the suite name, then the result variable name.
            s.AppendFormat(Resources.Plugins.BrareRa.R.SkybotGetJobSuite, binder.JobSuiteName,binder.ResultVariable);

            if (binder.HostTypeConnection == HostTypeConnection.Host)
            {
                s.AppendFormat(Resources.Plugins.BrareRa.R.ActivityHost, binder.IP);
            }
            else
            {
                s.AppendFormat(Resources.Plugins.BrareRa.R.ActivitySession, binder.SessionName);
            }
        }

        public override void Run(GenericBinder genericBinder, IContext context)
        {
            var binder = genericBinder as Binders.Skybot.GetSkybotJobSuiteBinder;

            // The explicit cast throws InvalidCastException if Call returns a non-string object. A
            // null result passes the cast and reaches SetVariable as null.
            SkybotStep.SetVariable(context, binder.RResultVariable, (string)SkybotStep.Call(binder, context, (client, session) => client.GetJobSuiteDefinition(binder.RJobSuiteName, session)));
        }
    }

}
