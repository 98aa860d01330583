/*
 * Static state written by App and the settings page, read by every page.
 */
namespace CNBus
{
    // 当前所选城市
    public class myBus
    {
        public static string cityId;
        public static string cityName;
    }
}
