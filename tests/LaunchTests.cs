/*
 * Checks the launch screen: a new user gets the Shenzhen main page with its app bar, and a saved
 * settings file picks the city.
 */
using System.IO;
using Xunit;

namespace CNBus.Tests
{
    public class LaunchTests
    {
        [Fact]
        public void FirstLaunchShowsTheMainPageForShenzhen()
        {
            // The launch print shows pivot item 0 and the print after pivot 1 shows item 1.
            string screen = Phone.Run(Phone.NewUser(), "pivot 1");
            Assert.Contains("== PivotPage1\nPivotControl: 公交帮手 深圳\n<线路>\ntextBox1: []\n", screen);
            Assert.Contains("<站台>\ntextBox2: []\ntextBox3: []\n", screen);
            Assert.Contains("app bar: appbar_button3: 查询 | appbar_button1: 设置 | appbar_button2: 关于", screen);
        }

        [Fact]
        public void LaunchStartsInTheSavedCity()
        {
            string user = Phone.NewUser();
            Directory.CreateDirectory(user);
            File.WriteAllText(Path.Combine(user, "ApplicationSettings.json"), "{\"cityId\":\"guangzhou\",\"cityName\":\"广州\"}");
            Assert.Contains("PivotControl: 公交帮手 广州", Phone.Run(user));
        }
    }
}
