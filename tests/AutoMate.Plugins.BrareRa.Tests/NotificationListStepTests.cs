/*
 * Exercises the notification list activities of the AMSKYBOT step against the notification_lists
 * records of the local server, which holds the lists Operators and Managers.
 */
namespace AutoMate.Plugins.BrareRa.Tests
{
    public class NotificationListStepTests : StepTest
    {
        [Fact]
        public void CloneNotificationCreatesTheNewListFromTheDefinition()
        {
            // Night gets its description copied from Operators.
            Run("ACTIVITY='clone_notification' SESSION='s1' NotificationListName='Operators' NewNotificationListName='Night'");

            Assert.Equal("On-call operators", Server.Find("notification_lists", "Night")["description"]);
        }

        [Fact]
        public void DeleteNotificationRemovesTheList()
        {
            Run("ACTIVITY='delete_notification' SESSION='s1' NotificationListName='Managers'");

            Assert.Null(Server.Find("notification_lists", "Managers"));
        }

        [Fact]
        public void GetNotificationPutsTheDefinitionInTheVariable()
        {
            Run("ACTIVITY='get_notification' SESSION='s1' NotificationListName='Managers' ResultVariable='definition'");

            Assert.Contains("<name>Managers</name><description>Shift managers</description>", Context.Variables["definition"]);
        }

        [Fact]
        public void ListNotificationWritesEveryListWithoutAFilter()
        {
            // With no VARBINDNAMES filter every list comes back, in the server's order.
            Run("ACTIVITY='list_notification' SESSION='s1' ResultDataset='lists'");

            Assert.Equal(new[] { "Operators", "Managers" }, Column("lists", "Name"));
        }
    }
}
