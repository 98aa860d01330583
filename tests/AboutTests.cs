/*
 * Opens the about page through the main page's appbar_button2 and checks its titles, version and
 * the lines about the app and its cities.
 */
using Xunit;

namespace CNBus.Tests
{
    public class AboutTests
    {
        [Fact]
        public void AboutShowsTheCityAndTheAppsLines()
        {
            string screen = Phone.Run(Phone.NewUser(), "tap appbar_button2");
            Assert.Contains("== about\nApplicationTitle: 公交帮手 深圳\nPageTitle: 关于\ntextBlock1: 公交帮手 版本 1.0.0.0\ntextBlock2: 查询深圳、广州、上海、北京的公交线路。\n", screen);
            Assert.Contains("textBlock5: 城市在设置中选择。\n", screen);
        }
    }
}
