/*
 * Each test types into the main page's text boxes, taps appbar_button3 to search and matches the
 * accumulated screen; Line1Up and Line1Down are the two rows of route 1 as a list prints them,
 * name and stops joined by " | ".
 */
using Xunit;

namespace CNBus.Tests
{
    // Route-number search, stop search and the route view, on the sample data of src/bus.sdf (深圳).
    public class SearchTests
    {
        const string Line1Up = "1路(上行) | 罗湖火车站-东门-华强北-市民中心-车公庙-世界之窗-深圳大学";
        const string Line1Down = "1路(下行) | 深圳大学-世界之窗-车公庙-市民中心-华强北-东门-罗湖火车站";

        [Fact]
        public void RouteNumberOfTwoRowsListsBoth()
        {
            string screen = Phone.Run(Phone.NewUser(), "type textBox1 1", "tap appbar_button3");
            Assert.Contains("listBox1:\n  0. " + Line1Up + "\n  1. " + Line1Down + "\n", screen);
        }

        [Fact]
        public void UniqueRouteNumberOpensItsView()
        {
            // Route 3 has one row, so the search goes straight to the view page, printed once the
            // dispatcher has run the navigation.
            string screen = Phone.Run(Phone.NewUser(), "type textBox1 3", "tap appbar_button3");
            Assert.Contains("== view\nApplicationTitle: 公交帮手 深圳\nPageTitle: 3路\ntextBlock1: 深圳北站-上梅林-莲花山公园-市民中心-会展中心-福田口岸\n", screen);
        }

        [Fact]
        public void UnknownRouteNumberAndTextAreAnswered()
        {
            // 99 is answered with a Not Found row in listBox1, and 1路, typed with its suffix, with
            // a message box printed straight after the tap's action line.
            string screen = Phone.Run(Phone.NewUser(), "type textBox1 99", "tap appbar_button3", "type textBox1 1路", "tap appbar_button3");
            Assert.Contains("listBox1:\n  0. Not Found.\n", screen);
            Assert.Contains("> tap appbar_button3\n[MessageBox] 请输入正确的线路号。\n", screen);
        }

        [Fact]
        public void TwoStopsServedBySeveralRoutesListThem()
        {
            // pivot 1 brings the stop boxes on screen; both runs of route 1 and route 10 serve the
            // two stops.
            string screen = Phone.Run(Phone.NewUser(), "pivot 1", "type textBox2 东门", "type textBox3 华强北", "tap appbar_button3");
            Assert.Contains("listBox2:\n  0. " + Line1Up + "\n  1. " + Line1Down + "\n  2. 10路 | 东门-华强北-上梅林-深圳北站\n", screen);
        }

        [Fact]
        public void OneStopNameServedByOneRouteOpensItsView()
        {
            string screen = Phone.Run(Phone.NewUser(), "pivot 1", "type textBox3 福田口岸", "tap appbar_button3");
            Assert.Contains("== view\nApplicationTitle: 公交帮手 深圳\nPageTitle: 3路\n", screen);
        }

        [Fact]
        public void EmptyStopBoxesAndUnknownStopsAreAnswered()
        {
            string screen = Phone.Run(Phone.NewUser(), "pivot 1", "tap appbar_button3", "type textBox2 天安门", "tap appbar_button3");
            Assert.Contains("> tap appbar_button3\n[MessageBox] 请至少输入一个站台名称。\n", screen);
            Assert.Contains("listBox2:\n  0. Not Found.\n", screen);
        }

        [Fact]
        public void TappingARowOpensItsViewAndBackReturnsToTheList()
        {
            // After back, the main page comes from the back stack rather than being built again,
            // so its typed 1 and its list are still there.
            string screen = Phone.Run(Phone.NewUser(), "type textBox1 1", "tap appbar_button3", "select listBox1 1", "back");
            Assert.Contains("> select listBox1 1\n== view\nApplicationTitle: 公交帮手 深圳\nPageTitle: 1路(下行)\ntextBlock1: 深圳大学-世界之窗-车公庙-市民中心-华强北-东门-罗湖火车站\n", screen);
            Assert.Contains("> back\n== PivotPage1\nPivotControl: 公交帮手 深圳\n<线路>\ntextBox1: [1]\nlistBox1:\n  0. " + Line1Up, screen);
        }
    }
}
