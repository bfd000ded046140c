/*
 * Defines the client operations that Skybot activities run against a server, each taking the
 * session settings and returning a SkybotResultConstruct instead of a typed value. Name-based
 * operations act on jobs, job suites, agent queues, event monitors, notification lists and
 * variables. Clone and rename take a source name and a new name, and list operations take a
 * string-to-string filter.
 */
using AutoMate.Plugins.BrareRa.Actions;
using System.Collections.Generic;

namespace AutoMate.Plugins.BrareRa.SkybotClient
{
    public interface ISkybot
    {
        /// <summary>
        /// RunSkybotJobActivity casts the result of this call, as returned through SkybotStep.Call,
        /// to a list of instance ID strings, and when Wait is set it then calls WaitForJob on each
        /// ID itself.
        /// </summary>
        SkybotResultConstruct RunJob(string JobName, bool Wait, int Timeout, SkybotSessionConstruct theSession);
        /// <summary>
        /// Takes an instance ID as produced by RunJob; WaitSkybotJobActivity and
        /// RunSkybotJobActivity both cast the Call result for it to a string status.
        /// </summary>
        SkybotResultConstruct WaitForJob(string InstanceID, int Timeout, SkybotSessionConstruct theSession);
        /// <summary>
        /// DeleteSkybotJobActivity calls this with the binder's RJobName and ignores the result.
        /// </summary>
        SkybotResultConstruct DeleteJob(string JobName, SkybotSessionConstruct theSession);
        SkybotResultConstruct GetJobDefinition(string JobName, SkybotSessionConstruct theSession);
        SkybotResultConstruct CloneJob(string JobName, string NewJobName, SkybotSessionConstruct theSession);
        SkybotResultConstruct HoldJob(string JobName, SkybotSessionConstruct theSession);
        SkybotResultConstruct ReleaseJob(string JobName, SkybotSessionConstruct theSession);
        SkybotResultConstruct GetListOfJobs(Dictionary<string, string> theFilter, SkybotSessionConstruct theSession);
        SkybotResultConstruct RunJobSuite(string JobSuiteName, bool Wait, int Timeout, SkybotSessionConstruct theSession);
        /// <summary>
        /// Serves as the job suite counterpart of WaitForJob, and WaitSkybotJobSuiteActivity
        /// applies the same string cast to its result.
        /// </summary>
        SkybotResultConstruct WaitForJobSuite(string InstanceID, int Timeout, SkybotSessionConstruct theSession);
        SkybotResultConstruct DeleteJobSuite(string JobSuiteName, SkybotSessionConstruct theSession);
        SkybotResultConstruct GetJobSuiteDefinition(string JobSuiteName, SkybotSessionConstruct theSession);
        SkybotResultConstruct CloneJobSuite(string JobSuiteName, string NewJobSuiteName, SkybotSessionConstruct theSession);
        SkybotResultConstruct HoldJobSuite(string JobSuiteName, SkybotSessionConstruct theSession);
        SkybotResultConstruct ReleaseJobSuite(string JobSuiteName, SkybotSessionConstruct theSession);
        SkybotResultConstruct GetListOfJobSuites(Dictionary<string, string> theFilter, SkybotSessionConstruct theSession);
        SkybotResultConstruct HoldAgentQueue(string AgentName, SkybotSessionConstruct theSession);
        SkybotResultConstruct ReleaseAgentQueue(string AgentName, SkybotSessionConstruct theSession);
        SkybotResultConstruct GetListOfAgents(Dictionary<string, string> theFilter, SkybotSessionConstruct theSession);
        SkybotResultConstruct EnableEventMonitor(string EventMonitorName, SkybotSessionConstruct theSession);
        SkybotResultConstruct DisableEventMonitor(string EventMonitorName, SkybotSessionConstruct theSession);
        SkybotResultConstruct DeleteNotificationList(string NotificationListName, SkybotSessionConstruct theSession);
        SkybotResultConstruct CloneNotificationList(string NotificationListName, string NewNotificationListName, SkybotSessionConstruct theSession);
        SkybotResultConstruct GetListOfNotificationLists(Dictionary<string, string> theFilter, SkybotSessionConstruct theSession);
        SkybotResultConstruct DeleteVariable(string VariableName, SkybotSessionConstruct theSession);
        SkybotResultConstruct CloneVariable(string VariableName, string NewVariableName, SkybotSessionConstruct theSession);
        SkybotResultConstruct GetListOfVariables(Dictionary<string, string> theFilter, SkybotSessionConstruct theSession);
        /// <summary>
        /// Of the variable operations, only this one takes a value besides the name.
        /// </summary>
        SkybotResultConstruct UpdateVariable(string VariableName, string Value, SkybotSessionConstruct theSession);
        SkybotResultConstruct RenameVariable(string VariableName, string NewVariableName, SkybotSessionConstruct theSession);
    }
}
