/*
 * Covers the job suite activities of the AMSKYBOT step the same way the job tests do: run and
 * wait, clone, hold and release, delete, get and list. Each is checked in the task context or in
 * the job_suites records of a freshly seeded local server. Unlike run_job, run_job_suite returns
 * its single instance ID through a variable rather than a dataset.
 */
using AutoMate.Core.Exceptions;

namespace AutoMate.Plugins.BrareRa.Tests
{
    public class JobSuiteStepTests : StepTest
    {
        [Fact]
        public void RunJobSuitePutsItsRunInTheVariableAndWaitsForIt()
        {
            // InstanceIDVariable receives the run's ID as text that must parse as an integer. Wait
            // true blocks until the status Completed is known.
            Run("ACTIVITY='run_job_suite' SESSION='s1' JobSuiteName='Nightly' InstanceIDVariable='run' Wait='true' TimeOut='30' ResultVariable='status'");

            Assert.True(int.TryParse(Context.Variables["run"], out _));
            Assert.Equal("Completed", Context.Variables["status"]);
        }

        [Fact]
        public void WaitJobSuitePutsTheStatusOfTheRunInTheVariable()
        {
            Run("ACTIVITY='run_job_suite' SESSION='s1' JobSuiteName='Nightly' InstanceIDVariable='run'");
            Assert.False(Context.Variables.ContainsKey("status"));

            // The %run% reference carries the ID written by the previous step into wait_job_suite.
            Run("ACTIVITY='wait_job_suite' SESSION='s1' InstanceID='%run%' TimeOut='30' ResultVariable='status'");

            Assert.Equal("Completed", Context.Variables["status"]);
        }

        [Fact]
        public void CloneJobSuiteCreatesTheNewSuiteFromTheDefinition()
        {
            // The new suite Nightly2 takes its description from Nightly's definition.
            Run("ACTIVITY='clone_job_suite' SESSION='s1' JobSuiteName='Nightly' NewJobSuiteName='Nightly2'");

            Assert.Equal("Backup, then cleanup", Server.Find("job_suites", "Nightly2")["description"]);
        }

        [Fact]
        public void HoldThenReleaseJobSuiteSwitchTheSuitesHeldField()
        {
            Run("ACTIVITY='hold_job_suite' SESSION='s1' JobSuiteName='MonthEnd'");
            Assert.Equal("true", Server.Find("job_suites", "MonthEnd")["held"]);

            Run("ACTIVITY='release_job_suite' SESSION='s1' JobSuiteName='MonthEnd'");
            Assert.Equal("false", Server.Find("job_suites", "MonthEnd")["held"]);
        }

        [Fact]
        public void DeleteJobSuiteRemovesTheSuite()
        {
            Run("ACTIVITY='delete_job_suite' SESSION='s1' JobSuiteName='MonthEnd'");

            Assert.Null(Server.Find("job_suites", "MonthEnd"));
        }

        [Fact]
        public void GetJobSuitePutsTheDefinitionInTheVariable()
        {
            Run("ACTIVITY='get_job_suite' SESSION='s1' JobSuiteName='MonthEnd' ResultVariable='definition'");

            Assert.Contains("<name>MonthEnd</name><description>Month end close</description>", Context.Variables["definition"]);
        }

        [Fact]
        public void ListJobSuiteWritesTheNamesThatMatchTheFilter()
        {
            // Only MonthEnd is held at this point, so filtering on held true yields just that
            // suite.
            Run("ACTIVITY='hold_job_suite' SESSION='s1' JobSuiteName='MonthEnd'");

            Run("ACTIVITY='list_job_suite' SESSION='s1' ResultDataset='held' VARBINDNAMES='held' VARBINDVALUES='true'");

            Assert.Equal(new[] { "MonthEnd" }, Column("held", "Name"));
        }

        [Fact]
        public void RunningJobsAndSuitesAreListedApart()
        {
            Run("ACTIVITY='run_job_suite' SESSION='s1' JobSuiteName='Nightly' InstanceIDVariable='run'");
            Run("ACTIVITY='run_job' SESSION='s1' JobName='Report' InstanceIDsDataset='runs'");

            // Suites and jobs are listed by separate activities. The suite run appears only in the
            // suite listing and the job run only in the job listing, each with the instance ID its
            // run step returned.
            Run("ACTIVITY='list_running_job_suite' SESSION='s1' ResultDataset='suites'");
            Run("ACTIVITY='list_running_job' SESSION='s1' ResultDataset='jobs'");

            Assert.Equal(new[] { "Nightly" }, Column("suites", "Name"));
            Assert.Equal(new[] { Context.Variables["run"] }, Column("suites", "InstanceID"));
            Assert.Equal(new[] { "Report" }, Column("jobs", "Name"));
            Assert.Equal(Column("runs", "InstanceID"), Column("jobs", "InstanceID"));
        }

        [Fact]
        public void UnknownJobSuiteFailsTheStepNamingIt()
        {
            // Unknown suites fail like unknown jobs, with SkybotFailed and the suite name quoted
            // in the message.
            var e = Assert.Throws<ActivityException>(() => Run("ACTIVITY='hold_job_suite' SESSION='s1' JobSuiteName='Nope'"));

            Assert.Equal(SkybotError.SkybotFailed, e.Code);
            Assert.Equal("The job suite \"Nope\" does not exist.", e.Message);
        }
    }
}
