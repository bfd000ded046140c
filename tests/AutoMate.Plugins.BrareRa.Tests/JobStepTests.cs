/*
 * Drives the job activities of the AMSKYBOT step through StepTest.Run against the local Skybot
 * server, whose jobs include Backup, Report and Cleanup. Each test then checks the result in the
 * task context (sessions, variables, datasets) or in the server's stored records via Server.Find.
 * xUnit builds a new instance per test, so every test starts with a freshly seeded server and only
 * session s1 open. Failing steps surface as ActivityException with a SkybotError code, and several
 * tests confirm the server record was left untouched.
 */
using AutoMate.Core.Exceptions;

namespace AutoMate.Plugins.BrareRa.Tests
{
    public class JobStepTests : StepTest
    {
        [Fact]
        public void ConnectStoresTheSessionWithItsHttpProxy()
        {
            // Only the stored settings are checked here. The proxy port is written as the text
            // '3128' and must come back as the integer 3128.
            Run("ACTIVITY='connect_skybot' SESSION='p' IP='skybot.local' PORT='80' USERNAME='ops' PROXYTYPE='http' PROXYSERVER='proxy.local' PROXYPORT='3128'");

            var session = Assert.IsType<SkybotSessionConstruct>(Context.Sessions["p"]);
            Assert.Equal(("skybot.local", "80", "ops"), (session.IP, session.Port, session.UserName));
            Assert.Equal(("proxy.local", 3128), (session.Proxy.Server, session.Proxy.Port));
            // s1 was opened by StepTest without PROXYTYPE, so its Proxy stays null; proxy settings
            // of session p must not carry over to it.
            Assert.Null(((SkybotSessionConstruct)Context.Sessions["s1"]).Proxy);
        }

        [Fact]
        public void ClosedSessionServesNoMoreSteps()
        {
            // s1 was the only open session, so closing it leaves the session table empty.
            Run("ACTIVITY='close_skybot' SESSION='s1'");

            Assert.Empty(Context.Sessions);
            // A later step naming the closed session must fail with CoonectionNotValid without
            // touching Report, whose held field keeps its seeded false.
            var e = Assert.Throws<ActivityException>(() => Run("ACTIVITY='hold_job' SESSION='s1' JobName='Report'"));
            Assert.Equal(SkybotError.CoonectionNotValid, e.Code);
            Assert.Equal("false", Server.Find("jobs", "Report")["held"]);
        }

        [Fact]
        public void RunJobWritesItsRunsAndWaitsForThem()
        {
            // With Wait true, the step records the started run as one row of the runs dataset and
            // also blocks until the run ends, writing the final status Completed to the status
            // variable.
            Run("ACTIVITY='run_job' SESSION='s1' JobName='Backup' InstanceIDsDataset='runs' Wait='true' TimeOut='30' ResultVariable='status'");

            Assert.Single(Column("runs", "InstanceID"));
            Assert.Equal("Completed", Context.Variables["status"]);
        }

        [Fact]
        public void WaitJobPutsTheStatusOfTheRunInTheVariable()
        {
            Run("ACTIVITY='run_job' SESSION='s1' JobName='Backup' InstanceIDsDataset='runs'");
            // Without Wait, the step returns after starting the run and writes no status.
            Assert.False(Context.Variables.ContainsKey("status"));

            // The instance ID read back from the runs dataset is the only link between the two
            // steps; wait_job takes no job name.
            Run($"ACTIVITY='wait_job' SESSION='s1' InstanceID='{Column("runs", "InstanceID")[0]}' TimeOut='30' ResultVariable='status'");

            Assert.Equal("Completed", Context.Variables["status"]);
        }

        [Fact]
        public void WaitJobFailsWhenTheRunOutlastsTheTimeOut()
        {
            Run("ACTIVITY='run_job' SESSION='s1' JobName='Backup' InstanceIDsDataset='runs'");
            // Stored as a task variable so the step below can refer to it as %run%, which must
            // expand to the instance ID.
            Context.Variables["run"] = Column("runs", "InstanceID")[0];

            // A TimeOut of 1 is shorter than this run lasts on the local server, so the wait gives
            // up with SkybotFailed instead of returning a status.
            var e = Assert.Throws<ActivityException>(() => Run("ACTIVITY='wait_job' SESSION='s1' InstanceID='%run%' TimeOut='1' ResultVariable='status'"));

            Assert.Equal(SkybotError.SkybotFailed, e.Code);
            Assert.Equal("Action timed out", e.Message);
            // A timed-out wait must leave no status behind.
            Assert.False(Context.Variables.ContainsKey("status"));
        }

        [Fact]
        public void CloneJobCreatesTheNewJobFromTheDefinition()
        {
            // Clone copies the definition under the new name, so Backup2 gets Backup's description
            // while Backup itself remains.
            Run("ACTIVITY='clone_job' SESSION='s1' JobName='Backup' NewJobName='Backup2'");

            Assert.Equal("Nightly backup", Server.Find("jobs", "Backup2")["description"]);
            Assert.NotNull(Server.Find("jobs", "Backup"));
        }

        [Fact]
        public void CloneJobWithoutTheNewNameFailsNamingIt()
        {
            // The exception message has to name the missing attribute.
            var e = Assert.Throws<MissingRequiredParameterException>(() => Run("ACTIVITY='clone_job' SESSION='s1' JobName='Backup'"));

            Assert.Contains("NewJobName", e.Message);
        }

        [Fact]
        public void HoldThenReleaseJobSwitchTheJobsHeldField()
        {
            // Report is seeded with held false, so the field flips to true on hold and back on
            // release.
            Run("ACTIVITY='hold_job' SESSION='s1' JobName='Report'");
            Assert.Equal("true", Server.Find("jobs", "Report")["held"]);

            Run("ACTIVITY='release_job' SESSION='s1' JobName='Report'");
            Assert.Equal("false", Server.Find("jobs", "Report")["held"]);
        }

        [Fact]
        public void HostStepRunsWithoutASession()
        {
            // CONNECTION='host' carries the address and credentials on the step itself, so no
            // connect_skybot is needed.
            Run($"ACTIVITY='hold_job' CONNECTION='host' IP='127.0.0.1' PORT='{Port}' USERNAME='ops' Password='secret' JobName='Cleanup'");

            Assert.Equal("true", Server.Find("jobs", "Cleanup")["held"]);
        }

        [Fact]
        public void HttpsStepsKeepOneCertificateCheck()
        {
            // Both HTTPS runs are expected to fail, but each touches the process-wide
            // ServicePointManager callback; running twice checks that the second run does not add
            // a second handler.
            for (int i = 0; i < 2; i++)
                Assert.Throws<ActivityException>(() => Run($"ACTIVITY='hold_job' CONNECTION='host' IP='127.0.0.1' PORT='{Port}' USERNAME='ops' Password='secret' Https='true' JobName='Cleanup'"));

            Assert.Single(System.Net.ServicePointManager.ServerCertificateValidationCallback.GetInvocationList());
        }

        [Fact]
        public void DeleteJobRemovesTheJob()
        {
            Run("ACTIVITY='delete_job' SESSION='s1' JobName='Cleanup'");

            Assert.Null(Server.Find("jobs", "Cleanup"));
        }

        [Fact]
        public void UnknownJobFailsTheStepNamingIt()
        {
            // Deleting a job the server does not have is reported as SkybotFailed, with the job
            // name quoted in the message.
            var e = Assert.Throws<ActivityException>(() => Run("ACTIVITY='delete_job' SESSION='s1' JobName='Nope'"));

            Assert.Equal(SkybotError.SkybotFailed, e.Code);
            Assert.Equal("The job \"Nope\" does not exist.", e.Message);
        }

        [Fact]
        public void WrongPasswordFailsTheStep()
        {
            // Connecting with a wrong password succeeds. The credentials are rejected only when a
            // later step uses the session, with WrongUser, and Report stays unheld.
            Run($"ACTIVITY='connect_skybot' SESSION='bad' IP='127.0.0.1' PORT='{Port}' USERNAME='ops' Password='wrong'");

            var e = Assert.Throws<ActivityException>(() => Run("ACTIVITY='hold_job' SESSION='bad' JobName='Report'"));

            Assert.Equal(SkybotError.WrongUser, e.Code);
            Assert.Equal("false", Server.Find("jobs", "Report")["held"]);
        }

        [Fact]
        public void GetJobPutsTheDefinitionInTheVariable()
        {
            // The variable receives the job's definition as XML text, holding at least its name
            // and description elements in that order.
            Run("ACTIVITY='get_job' SESSION='s1' JobName='Backup' ResultVariable='definition'");

            Assert.Contains("<name>Backup</name><description>Nightly backup</description>", Context.Variables["definition"]);
        }

        [Fact]
        public void ListJobWritesTheNamesThatMatchTheFilter()
        {
            Run("ACTIVITY='hold_job' SESSION='s1' JobName='Report'");

            // VARBINDNAMES and VARBINDVALUES pair a field with the value to match, so held = true
            // keeps only Report, the job held above.
            Run("ACTIVITY='list_job' SESSION='s1' ResultDataset='held' VARBINDNAMES='held' VARBINDVALUES='true'");
            Run("ACTIVITY='list_job' SESSION='s1' ResultDataset='all'");

            Assert.Equal(new[] { "Report" }, Column("held", "Name"));
            // Without a filter every job is listed. Assert.Equal compares the arrays element by
            // element, so the server's order matters.
            Assert.Equal(new[] { "Backup", "Report", "Cleanup" }, Column("all", "Name"));
        }
    }
}
