/*
 * Deletes a named variable on the Skybot side as a workflow step. DescribeStep appends the
 * variable name and then the host IP or session name, chosen by HostTypeConnection. Run gives
 * SkybotStep.Call a lambda that calls DeleteVariable with RVariableName and the session passed
 * into it.
 */
using System.Collections.Generic;
using AutoMate.Plugins.BrareRa.Actions;

namespace AutoMate.Plugins.BrareRa.Activities.Skybot
{
        /// <summary>
        /// BinderType names DeleteSkybotVariableBinder, the same type DescribeStep and Run cast to,
        /// so the two must be changed together.
        /// </summary>
        [ActivityMetadataAttribute(LabelResource = "ActivityLabelDeleteVariableSkybot", TitleResource = "ActivityTitleDeleteVariableSkybot", KeywordsResource = "KeywordsDeleteVariableSkybot", CategoryResource = "CategoryVariable",
                                   HelpId = 1005159, ResourceClass = typeof(AutoMate.Resources.Plugins.BrareRa.R))]
        [Activity(Id = "delete_variable", BelongsTo = typeof(SkybotAction), BinderType = typeof(AutoMate.Plugins.BrareRa.Binders.Skybot.DeleteSkybotVariableBinder))]
        
    public class DeleteSkybotVariableActivity : ActivityInfo
    {
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            base.DeclareExceptions(exceptions);
        }

        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = args.Binder as Binders.Skybot.DeleteSkybotVariableBinder;
            var s = args.Builder;
            
            s.AppendFormat(Resources.Plugins.BrareRa.R.SkybotDeleteVariableName, binder.VariableName);

            if (binder.HostTypeConnection == HostTypeConnection.Host)
            {
                s.AppendFormat(Resources.Plugins.BrareRa.R.ActivityHost, binder.IP);
            }
            else
            {
                s.AppendFormat(Resources.Plugins.BrareRa.R.ActivitySession, binder.SessionName);
            }
        }

        /// <summary>
        /// The value Call returns is discarded here, unlike the Get and List steps, which cast it
        /// and store it.
        /// </summary>
        public override void Run(GenericBinder genericBinder, IContext context)
        {
            var binder = genericBinder as Binders.Skybot.DeleteSkybotVariableBinder;

            SkybotStep.Call(binder, context, (client, session) => client.DeleteVariable(binder.RVariableName, session));
        }
    }    

}
