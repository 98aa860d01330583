/*
 * Drives the settings page's city tiles and checks which main page Back returns to, what it
 * searches, and that the chosen city lasts.
 */
using Xunit;

namespace CNBus.Tests
{
    public class SettingTests
    {
        [Fact]
        public void ChoosingACityOpensANewMainPageThatSearchesItAndIsKept()
        {
            string user = Phone.NewUser();
            // The last back is pressed on the main page and closes the app, so the settings the
            // choice saved reach the file that the second Run reads at launch.
            string screen = Phone.Run(user, "tap appbar_button1", "tap hubTile2", "back", "type textBox1 2", "tap appbar_button3", "back");
            Assert.Contains("> back\n== PivotPage1\nPivotControl: 公交帮手 广州\n", screen);
            Assert.Contains("listBox1:\n  0. 2路(上行) | 广州火车站-越秀公园-中山纪念堂-农讲所-北京路-海珠广场\n", screen);
            Assert.EndsWith("> back\n(the app closed)\n", screen);
            Assert.Contains("PivotControl: 公交帮手 广州", Phone.Run(user));
        }

        [Fact]
        public void BackWithoutAChangeReturnsToTheMainPage()
        {
            string screen = Phone.Run(Phone.NewUser(), "tap appbar_button1", "tap hubTile1", "back", "type textBox1 10", "tap appbar_button3");
            Assert.Contains("> back\n== PivotPage1\nPivotControl: 公交帮手 深圳\n", screen);
            Assert.Contains("PageTitle: 10路\n", screen);
        }
    }
}
