/*
 * Runs agent and event-monitor steps on session s1 and checks the server's records that each step
 * changed.
 */
namespace AutoMate.Plugins.BrareRa.Tests
{
    public class AgentStepTests : StepTest
    {
        [Fact]
        public void HoldThenReleaseAgentQueueSwitchTheAgentsHeldField()
        {
            // Hold sets the agent's held field to the text true, and release sets it back to
            // false.
            Run("ACTIVITY='hold_agent_queue' SESSION='s1' AgentName='south'");
            Assert.Equal("true", Server.Find("agents", "south")["held"]);

            Run("ACTIVITY='release_agent_queue' SESSION='s1' AgentName='south'");
            Assert.Equal("false", Server.Find("agents", "south")["held"]);
        }

        [Fact]
        public void ListAgentWritesTheNamesThatMatchEveryFilterRow()
        {
            Run("ACTIVITY='hold_agent_queue' SESSION='s1' AgentName='south'");
            Run("ACTIVITY='hold_agent_queue' SESSION='s1' AgentName='west'");

            // VARBINDNAMES and VARBINDVALUES pair up by position into the filter held=true and
            // agent_group_name=Linux. West is held too, so its absence shows that the second row
            // must also match.
            Run("ACTIVITY='list_agent' SESSION='s1' ResultDataset='agents' VARBINDNAMES='held,agent_group_name' VARBINDVALUES='true,Linux'");

            Assert.Equal(new[] { "south" }, Column("agents", "Name"));
        }

        [Fact]
        public void EnableAndDisableEventMonitorSwitchItsEnabledField()
        {
            // Each monitor is its own record, so enabling Inbox leaves FileWatch's field as the
            // disable step set it.
            Run("ACTIVITY='enable_event_monitor' SESSION='s1' EventMonitorName='Inbox'");
            Run("ACTIVITY='disable_event_monitor' SESSION='s1' EventMonitorName='FileWatch'");

            Assert.Equal("true", Server.Find("agent_event_monitors", "Inbox")["enabled"]);
            Assert.Equal("false", Server.Find("agent_event_monitors", "FileWatch")["enabled"]);
        }
    }
}
