/*
 * Checks the Skybot binders without a server. Each test loads a binder from name-value pairs, then
 * reads its properties, saves it into a fresh AmlParam or has an activity describe it. The tests
 * cover how the connection choice decides which host fields are read and written, how proxy
 * settings set their flags, how list filter rows survive a save and a reload, and that required
 * parameters fail only when read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace AutoMate.Plugins.BrareRa.Tests
{
    public class BinderTests
    {
        /// <summary>
        /// SessionBinder.Load reads the session name through context.Info.Action, so a context
        /// without Info would fail every Load here.
        /// </summary>
        private static readonly IContext Context = new TaskContext { Info = new StepInfo(new SkybotAction()) };

        /// <summary>
        /// AmlParam matches names case-insensitively, so the tests can pass keys such as jobname or
        /// read PASSWORD for what was set as Password.
        /// </summary>
        private static T Load<T>(params (string Name, string Value)[] values) where T : GenericBinder, new()
        {
            var binder = new T();
            binder.Load(new AmlParam(values.Select(v => new KeyValuePair<string, string>(v.Name, v.Value))), Context);
            return binder;
        }

        /// <summary>
        /// The AmlParam starts empty, so Has shows exactly what the binder wrote.
        /// </summary>
        private static AmlParam Save(GenericBinder binder)
        {
            var p = new AmlParam();
            binder.Save(p, Context);
            return p;
        }

        [Fact]
        public void StepHandsOnWhatItLoadedAndNamesWhatIsMissing()
        {
            // With no CONNECTION, GetEnum falls back to Session. The missing ResultVariable raises
            // no error at Load, only when RResultVariable is read.
            var binder = Load<GetSkybotJobBinder>(("SESSION", "s1"), ("jobname", "Backup"));

            Assert.Equal(HostTypeConnection.Session, binder.HostTypeConnection);
            Assert.Equal("s1", binder.SessionName);
            Assert.Equal("Backup", binder.RJobName);
            var e = Assert.Throws<MissingRequiredParameterException>(() => binder.RResultVariable);
            Assert.Contains("ResultVariable", e.Message);
        }

        [Fact]
        public void HostStepLoadsItsOwnServerAndSavesItBack()
        {
            // Https true reads as true through GetBoolean. IP is left out on purpose, so RIP
            // throws with IP named in its message.
            var binder = Load<HoldSkybotJobBinder>(("CONNECTION", "host"), ("PORT", "8080"), ("USERNAME", "ops"), ("Password", "pw"), ("Https", "true"), ("JobName", "Backup"));

            Assert.Equal(HostTypeConnection.Host, binder.HostTypeConnection);
            Assert.True(binder.UseHttps);
            Assert.Contains("IP", Assert.Throws<MissingRequiredParameterException>(() => binder.RIP).Message);
            var saved = Save(binder);
            Assert.Equal("host", saved.GetString("CONNECTION"));
            Assert.Equal("pw", saved.GetString("PASSWORD"));
            Assert.Equal("8080", saved.GetString("PORT"));
        }

        [Fact]
        public void SessionStepSavesNoHostFields()
        {
            // For a Session connection Load skips the host fields, so the IP given here never
            // reaches the binder, and Save writes only CONNECTION and SESSION.
            var binder = Load<HoldSkybotJobBinder>(("SESSION", "s1"), ("IP", "10.0.0.9"), ("JobName", "Backup"));

            Assert.Null(binder.IP);
            var saved = Save(binder);
            Assert.Equal("session", saved.GetString("CONNECTION"));
            Assert.False(saved.Has("IP"));
            Assert.Equal("s1", saved.GetString("SESSION"));
        }

        [Fact]
        public void HttpProxyWithAnAccountTurnsAuthOnAndLeavesTheDefaultPortOut()
        {
            // An http proxy with a user name turns on all three auth flags. Without PROXYPORT,
            // RProxyPort gives Default_ProxyPort, and Save leaves the port out instead of writing
            // the default.
            var binder = Load<CreateSkybotSessionBinder>(("PROXYTYPE", "http"), ("PROXYSERVER", "proxy"), ("PROXYUSERNAME", "u"), ("PROXYPASSWORD", "pw"));

            Assert.True(binder.EnableAuth);
            Assert.True(binder.UseAuth);
            Assert.True(binder.EnableProxyAcct);
            Assert.Equal(CreateSkybotSessionBinder.Default_ProxyPort, binder.RProxyPort);
            var saved = Save(binder);
            Assert.Equal("http", saved.GetString("PROXYTYPE"));
            Assert.False(saved.Has("PROXYPORT"));
            Assert.Equal("u", saved.GetString("PROXYUSERNAME"));
            Assert.Equal("pw", saved.GetString("PROXYPASSWORD"));
        }

        [Fact]
        public void LeavingTheHttpProxyTurnsTheProxyAccountOff()
        {
            var binder = Load<CreateSkybotSessionBinder>(("PROXYTYPE", "http"), ("PROXYSERVER", "proxy"), ("PROXYPORT", "3128"), ("PROXYUSERNAME", "u"), ("PROXYPASSWORD", "pw"));
            Assert.Equal("3128", Save(binder).GetString("PROXYPORT"));

            // Switching to no proxy in code, after Load, turns the three flags off, and Save then
            // drops the server and the account.
            binder.ProxyType = ProxyType.None;

            Assert.False(binder.EnableAuth);
            Assert.False(binder.UseAuth);
            Assert.False(binder.EnableProxyAcct);
            var saved = Save(binder);
            Assert.Equal("none", saved.GetString("PROXYTYPE"));
            Assert.False(saved.Has("PROXYSERVER"));
            Assert.False(saved.Has("PROXYUSERNAME"));
        }

        [Fact]
        public void ListFilterRowsRoundTripThroughSaveAndLoad()
        {
            var binder = new ListSkybotAgentBinder { Dataset = "agents" };
            binder.ParamBinder.Add(new AgentParametersBinder { VariableNames = "held", VariableValues = "true" });
            binder.ParamBinder.Add(new AgentParametersBinder { VariableNames = "description", VariableValues = "north, south" });
            // One value holds a comma and one is empty: the two cases the joined text has to keep
            // apart.
            binder.ParamBinder.Add(new AgentParametersBinder { VariableNames = "agent_group_name", VariableValues = "" });

            var saved = Save(binder);
            Assert.Equal("held,description,agent_group_name", saved.GetString(ListSkybotAgentBinder.PmItems));
            // Values are joined with commas, a comma inside a value is doubled and an empty value
            // is written as a quoted pair, giving true + north,, south + "" for the three rows.
            Assert.Equal("true,north,, south,\"\"", saved.GetString(ListSkybotAgentBinder.PmValues));

            var loaded = new ListSkybotAgentBinder();
            loaded.Load(saved, Context);
            Assert.Equal("agents", loaded.RDataset);
            Assert.Equal(binder.ParamBinder.Select(r => (r.VariableNames, r.VariableValues)), loaded.ParamBinder.Select(r => (r.VariableNames, r.VariableValues)));
        }

        [Theory]
        [InlineData(typeof(ListSkybotAgentBinder))]
        [InlineData(typeof(ListSkybotJobBinder))]
        [InlineData(typeof(ListSkybotJobSuiteBinder))]
        [InlineData(typeof(ListSkybotNotificationListBinder))]
        [InlineData(typeof(ListSkybotVariableBinder))]
        public void ListStepWhoseFilterRowsAreAllRemovedLoadsNoneAfterSaving(Type type)
        {
            var p = new AmlParam(new Dictionary<string, string> { ["VARBINDNAMES"] = "held", ["VARBINDVALUES"] = "true" });
            var binder = (GenericBinder)Activator.CreateInstance(type);
            binder.Load(p, Context);
            ((IList)type.GetProperty("ParamBinder").GetValue(binder)).Clear();

            // Save writes into the same p that still holds held=true, so the reload comes back
            // empty only if Save removes or overwrites both keys.
            binder.Save(p, Context);

            var loaded = (GenericBinder)Activator.CreateInstance(type);
            loaded.Load(p, Context);
            Assert.Empty((IList)type.GetProperty("ParamBinder").GetValue(loaded));
        }

        [Theory]
        [InlineData("SESSION=s1", "Run the job \"Backup\" using the session \"s1\".")]
        [InlineData("CONNECTION=host,IP=skybot.local", "Run the job \"Backup\" on the host \"skybot.local\".")]
        public void DescriptionNamesTheSessionOrTheHost(string connection, string expected)
        {
            // connection such as CONNECTION=host,IP=skybot.local splits into pairs, and
            // JobName=Backup is added to each case.
            var values = connection.Split(',').Select(v => v.Split('=')).Select(v => (v[0], v[1])).Append(("JobName", "Backup")).ToArray();
            var binder = Load<RunSkybotJobBinder>(values);
            var args = new DescribeStepArgs(binder);

            // DescribeStep writes into args.Builder. It names the session in Session mode and the
            // IP in Host mode.
            new RunSkybotJobActivity().DescribeStep(args);

            Assert.Equal(expected, args.Builder.ToString());
        }
    }
}
