/*
 * Tests the schedule variable activities of the AMSKYBOT step, checking each change in the
 * automate_schedule_variables records of the local server, where Region starts as north and
 * Threshold as 10.
 */
using AutoMate.Core.Exceptions;

namespace AutoMate.Plugins.BrareRa.Tests
{
    public class VariableStepTests : StepTest
    {
        [Fact]
        public void UpdateVariableSetsItsValue()
        {
            Run("ACTIVITY='update_variable' SESSION='s1' VariableName='Region' Value='south'");

            Assert.Equal("south", Server.Find("automate_schedule_variables", "Region")["value"]);

            // The entities are decoded when the step's XML is parsed, so the raw text north &
            // <south> must reach the server and be stored unchanged.
            Run("ACTIVITY='update_variable' SESSION='s1' VariableName='Region' Value='north &amp; &lt;south&gt;'");

            Assert.Equal("north & <south>", Server.Find("automate_schedule_variables", "Region")["value"]);
        }

        [Fact]
        public void RenameVariableKeepsItsValueUnderTheNewName()
        {
            // Rename moves the value: the old name disappears and Area holds north.
            Run("ACTIVITY='rename_variable' SESSION='s1' VariableName='Region' NewVariableName='Area'");

            Assert.Null(Server.Find("automate_schedule_variables", "Region"));
            Assert.Equal("north", Server.Find("automate_schedule_variables", "Area")["value"]);
        }

        [Fact]
        public void CloneVariableCreatesTheNewVariableWithTheSameValue()
        {
            // Clone leaves Threshold in place and gives Limit the same value, 10.
            Run("ACTIVITY='clone_variable' SESSION='s1' VariableName='Threshold' NewVariableName='Limit'");

            Assert.Equal("10", Server.Find("automate_schedule_variables", "Limit")["value"]);
            Assert.NotNull(Server.Find("automate_schedule_variables", "Threshold"));
        }

        [Fact]
        public void DeleteVariableRemovesTheVariable()
        {
            Run("ACTIVITY='delete_variable' SESSION='s1' VariableName='Threshold'");

            Assert.Null(Server.Find("automate_schedule_variables", "Threshold"));
        }

        [Fact]
        public void GetVariablePutsTheDefinitionInTheVariable()
        {
            Run("ACTIVITY='get_variable' SESSION='s1' VariableName='Region' ResultVariable='definition'");

            Assert.Contains("<name>Region</name><value>north</value>", Context.Variables["definition"]);
        }

        [Fact]
        public void ListVariableWritesTheNamesThatMatchTheFilter()
        {
            // Filtering on the value field with 10 matches only Threshold.
            Run("ACTIVITY='list_variable' SESSION='s1' ResultDataset='tens' VARBINDNAMES='value' VARBINDVALUES='10'");

            Assert.Equal(new[] { "Threshold" }, Column("tens", "Name"));
        }

        [Fact]
        public void UnknownVariableFailsTheStepNamingIt()
        {
            // Unknown variables fail with SkybotFailed and the quoted name, like unknown jobs and
            // suites.
            var e = Assert.Throws<ActivityException>(() => Run("ACTIVITY='update_variable' SESSION='s1' VariableName='Nope' Value='1'"));

            Assert.Equal(SkybotError.SkybotFailed, e.Code);
            Assert.Equal("The variable \"Nope\" does not exist.", e.Message);
        }
    }
}
