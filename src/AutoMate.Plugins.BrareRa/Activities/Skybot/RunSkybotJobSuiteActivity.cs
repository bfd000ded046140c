/*
 * Starts a Skybot job suite and optionally waits on it. DescribeStep names the suite and the host
 * IP or session name. Run first calls RunJobSuite through SkybotStep.Call and stores the first
 * list entry as the instance id. When Wait is set, it makes a second Call to WaitForJobSuite on
 * that id and stores the string result in ResultVariable.
 */
using System.Collections.Generic;
using AutoMate.Plugins.BrareRa.Actions;

namespace AutoMate.Plugins.BrareRa.Activities.Skybot
{
        [ActivityMetadataAttribute(LabelResource = "ActivityLabelRunJobSuiteSkybot", TitleResource = "ActivityTitleRunJobSuiteSkybot", KeywordsResource = "KeywordsRunJobSuiteSkybot", CategoryResource = "CategoryJobSuite",
                                   HelpId = 1005180, ResourceClass = typeof(AutoMate.Resources.Plugins.BrareRa.R))]
        [Activity(Id = "run_job_suite", BelongsTo = typeof(SkybotAction), BinderType = typeof(AutoMate.Plugins.BrareRa.Binders.Skybot.RunSkybotJobSuiteBinder))]
        
    public class RunSkybotJobSuiteActivity : ActivityInfo
    {
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            base.DeclareExceptions(exceptions);
        }

        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = args.Binder as Binders.Skybot.RunSkybotJobSuiteBinder;
            var s = args.Builder;
            
            s.AppendFormat(Resources.Plugins.BrareRa.R.SkybotRunJobSuite, binder.JobSuiteName);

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
            var binder = genericBinder as Binders.Skybot.RunSkybotJobSuiteBinder;

            // Wait and RTimeOut go to RunJobSuite as well. The result must be a List<string> with
            // at least one entry, or the cast or the runs[0] read throws.
            var runs = (List<string>)SkybotStep.Call(binder, context, (client, session) => client.RunJobSuite(binder.RJobSuiteName, binder.Wait, binder.RTimeOut, session));
            SkybotStep.SetVariable(context, binder.InstanceIDVariable, runs[0]);
            // With Wait false the step ends after storing the id, and ResultVariable is left
            // untouched. For example, a returned list ["42"] sets InstanceIDVariable to "42" and
            // nothing more.
            if (binder.Wait)
            {
                SkybotStep.SetVariable(context, binder.ResultVariable, (string)SkybotStep.Call(binder, context, (client, session) => client.WaitForJobSuite(runs[0], binder.RTimeOut, session)));
            }
        }
    }
}
