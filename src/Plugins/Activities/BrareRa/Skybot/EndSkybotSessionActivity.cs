/*
 * Ends a named Skybot session by looking up the session object stored by
 * CreateSkybotSessionActivity, removing it from the context's session table and disposing it.
 * DescribeStep only formats the session name into the step text.
 */
using AutoMate.Common.Exceptions;
using AutoMate.Common.Modules.AMObject;
using AutoMate.Core.Exceptions;
using AutoMate.Core.Models;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using AutoMate.Plugins.BrareRa.Actions;
using AutoMate.Plugins.BrareRa.Binders;
using AutoMate.Plugins.BrareRa.Binders.Skybot;
using AutoMate.Plugins.BrareRa.SkybotClient;
using AutoMate.Plugins.BrareRa.Constructs;
using R = AutoMate.Resources.Plugins.BrareRa.R;
using AutoMate.Resources.Exceptions;

namespace AutoMate.Plugins.BrareRa.Activities.Skybot
{
    [ActivityAttribute(Id = "close_skybot",
    BelongsTo = typeof(SkybotAction),
    BinderType = typeof(EndSkybotSessionBinder))]
    [AutoMate.Utilities.UI.Attributes.ActivityMetadataAttribute(LabelResource = "ActivityLabelCloseSkybot", TitleResource = "ActivityTitleCloseSkybot", KeywordsResource = "KeywordsCloseSkybot", CategoryResource = "CategorySkybot", HelpId = 1005162, ResourceClass = typeof(Resources.Plugins.BrareRa.R))]
    public class EndSkybotSessionActivity : ActivityInfo
    {
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            base.DeclareExceptions(exceptions);
        }
        public override void DescribeStep(DescribeStepArgs args)
        {
            EndSkybotSessionBinder theBinder = args.Binder as EndSkybotSessionBinder;

            string sessionName = theBinder.SessionName;
            StringBuilder theActivityDescription = args.Builder;

            // Calling string.Format inside Append gives the same text as the AppendFormat used by
            // the other activities.
            theActivityDescription.Append(string.Format(R.ActivitySDCloseSkybot, sessionName));
        }

        public override void Run(GenericBinder binder, IContext context)
        {
            EndSkybotSessionBinder theBinder = binder as EndSkybotSessionBinder;

            // The session is fetched before removal because, once the name is removed, it can no
            // longer be opened from the context.
            SkybotSessionConstruct theSession = SessionBinder.OpenSession(context, theBinder.SessionName);
            context.Sessions.Remove(theBinder.SessionName);
            // Dispose runs last, on the local reference; for SkybotSessionConstruct it does
            // nothing.
            theSession.Dispose();
        }
    }
}
