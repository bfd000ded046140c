/*
 * Builds a Skybot session object from the binder's connection fields and an optional HTTP proxy,
 * and stores it in the context's session table under the binder's session name so later activities
 * can look it up. DescribeStep only formats display text from IP, Port and SessionName, while Run
 * reads RIP, RPort, RUserName and the other connection values.
 */
using AutoMate.Common.Exceptions;
using AutoMate.Common.Modules.AMObject;
using AutoMate.Core.Exceptions;
using AutoMate.Core.Models;
using System.Collections.Generic;
using System.Text;
using AutoMate.Plugins.BrareRa.Actions;
using AutoMate.Plugins.BrareRa.Binders;
using AutoMate.Plugins.BrareRa.Binders.Skybot;
using AutoMate.Plugins.BrareRa.SkybotClient;
using AutoMate.Plugins.BrareRa.Constructs;
using R = AutoMate.Resources.Plugins.BrareRa.R;

namespace AutoMate.Plugins.BrareRa.Activities.Skybot
{
    [ActivityAttribute(Id = "connect_skybot",
    BelongsTo = typeof(SkybotAction),
    BinderType = typeof(CreateSkybotSessionBinder))]
    [AutoMate.Utilities.UI.Attributes.ActivityMetadataAttribute(LabelResource = "ActivityLabelConnectSkybot", TitleResource = "ActivityTitleConnectSkybot", KeywordsResource = "KeywordsConnectSkybot", CategoryResource = "CategorySkybot", HelpId = 1005155, ResourceClass = typeof(AutoMate.Resources.Plugins.BrareRa.R), CreatesSession = true)]
    public class CreateSkybotSessionActivity : ActivityInfo
    {
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            base.DeclareExceptions(exceptions);
        }
        public override void DescribeStep(DescribeStepArgs args)
        {
            CreateSkybotSessionBinder theBinder = args.Binder as CreateSkybotSessionBinder;

            string sessionName = theBinder.SessionName;
            StringBuilder theActivityDescription = args.Builder;

            theActivityDescription.AppendFormat(R.SkybotURL, theBinder.IP, theBinder.Port);
            theActivityDescription.AppendFormat(R.ActivityCreateSession, sessionName);
        }

        public override void Run(GenericBinder binder, IContext context)
        {
            CreateSkybotSessionBinder theBinder = binder as CreateSkybotSessionBinder;

            SkybotSessionConstruct theSession = new SkybotSessionConstruct
            {
                IP = theBinder.RIP,
                Port = theBinder.RPort,
                UserName = theBinder.RUserName,
                Password = theBinder.Password,
                UseHttps = theBinder.UseHttps
            };
            // Only the Http proxy type yields a ProxyConstruct; Default and None both leave Proxy
            // null, so they produce the same session.
            if (theBinder.ProxyType == ProxyType.Http)
            {
                theSession.Proxy = new ProxyConstruct
                {
                    Type = theBinder.ProxyType,
                    Server = theBinder.ProxyServer,
                    Port = theBinder.GetInt(CreateSkybotSessionBinder.PProxyPort, theBinder.RProxyPort),
                    Username = theBinder.ProxyUser,
                    Password = theBinder.ProxyPassword
                };
            }
            // The session name is the key EndSkybotSessionActivity later uses to open, remove and
            // dispose this object.
            context.Sessions[theBinder.SessionName] = theSession;
        }
    }
}
