/*
 * Sets up the application: the constructor registers the unhandled-exception handler, loads the
 * XAML and builds the root frame, which becomes the visible root only after its first navigation
 * completes. On launch, and again on reactivation, the current city is read from isolated storage
 * settings into the static fields of myBus, with shenzhen as the fallback when nothing is stored.
 * Every page builds its title and its queries from those fields. Navigation failures and unhandled
 * exceptions only break into an attached debugger.
 */
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.IO.IsolatedStorage;


namespace CNBus
{
    public partial class App : Application
    {
        /// <summary>
        /// 提供对电话应用程序的根框架的轻松访问。
        /// </summary>
        /// <returns>电话应用程序的根框架。</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public App()
        {
            // 全局的未捕获异常处理程序
            UnhandledException += Application_UnhandledException;

            // 标准 Silverlight 初始化
            InitializeComponent();

            // Phone 特定的初始化
            InitializePhoneApplication();

            // 调试时显示图形分析信息
            if (System.Diagnostics.Debugger.IsAttached)
            {
                // 显示当前帧速率计数器
                Application.Current.Host.Settings.EnableFrameRateCounter = true;

                // 调试时禁用用户空闲检测，防止锁定屏幕
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }
        }

        // 应用程序启动时(例如，从“开始”菜单启动)执行的代码
        // 每当从其他程序激活此应用程序时，手机都不会引发此事件
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
            // Runs on a fresh launch, and from Application_Activated after the app was tombstoned.
            IsolatedStorageSettings set = IsolatedStorageSettings.ApplicationSettings;// 应用程序的独立存储空间

            // 加载先前用户所在的城市
            set.TryGetValue("cityId", out myBus.cityId);
            // TryGetValue leaves the out field null when the key is absent, so a first run falls
            // back to the default city; the settings page writes these two keys when a city tile
            // is tapped.
            if (string.IsNullOrEmpty(myBus.cityId)) myBus.cityId = "shenzhen";
            set.TryGetValue("cityName", out myBus.cityName);
            // The name is defaulted apart from the id, so a stored id without a stored name still
            // gets a title; keep the two defaults naming the same city, since the id picks the
            // table and the name only shows in titles.
            if (string.IsNullOrEmpty(myBus.cityName)) myBus.cityName = "深圳";
        }

        // 应用程序激活(被带到前台时)执行的代码
        // 首次启动应用程序时，不会调用此代码
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            // A tombstoned app comes back without the statics of myBus, so the city is read again.
            Application_Launching(sender, null);
        }

        // 应用程序停用(发送到后台)执行的代码
        // 应用程序关闭时，不会调用此代码
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        // 当应用程序即将关闭时执行的代码(例如，用户点击“后退”)
        // 应用程序停用时，不会调用此代码
        private void Application_Closing(object sender, ClosingEventArgs e)
        {

        }

        // 导航失败时执行的代码
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            // Outside the debugger nothing is done here, and the failure is not marked handled.
            if (Debugger.IsAttached)
            {
                // 导航已失败; 中断到调试器
                Debugger.Break();
            }
        }

        // 出现未经处理的异常时执行的代码
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // e.Handled is left unset whether or not a debugger is attached.
            if (Debugger.IsAttached)
            {
                // 出现未经处理的异常; 进入调试器
                Debugger.Break();
            }
        }

        #region Phone 应用程序初始化

        // 避免双重初始化
        private bool phoneApplicationInitialized = false;

        // 不要向此方法中添加任何其他代码
        private void InitializePhoneApplication()
        {
            // Only the constructor calls this; the flag makes a second call return before a new
            // frame could replace RootFrame.
            if (phoneApplicationInitialized)
                return;

            // 创建框架，但先不进行设置 
            RootFrame = new PhoneApplicationFrame();
            // RootVisual is not set here but in CompleteInitializePhoneApplication on the first
            // Navigated event, so nothing renders before the first page has loaded; that handler
            // then unhooks itself so it runs once.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // 处理导航故障
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // 确保我们不会再次运行此初始化
            phoneApplicationInitialized = true;
        }

        // 请勿向此方法中添加任何其他代码
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // 设置根视觉对象以允许应用程序呈现
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // 不再需要此处理程序，将其移除
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }
        #endregion
    }
}
