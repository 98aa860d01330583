/*
 * Shows one bus line: the title comes from the line query parameter and the body from cont, both
 * put in the URL by PivotPage1.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace CNBus
{
    public partial class view : PhoneApplicationPage
    {
        // 构造函数
        public view()
        {
            InitializeComponent();
            ApplicationTitle.Text = "公交帮手 " + myBus.cityName;
        }

        // 从 URL 中获取传递的线路数据
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            try
            {
                // The indexer throws when a key is absent rather than returning null, so a missing
                // key ends in the catch, which shows the full exception text; a missing cont still
                // leaves the title set.
                if (NavigationContext.QueryString["line"] != null)
                {
                    PageTitle.Text = NavigationContext.QueryString["line"];
                }
                if (NavigationContext.QueryString["cont"] != null)
                {
                    textBlock1.Text = NavigationContext.QueryString["cont"];
                }
            }
            catch (Exception ew)
            {
                MessageBox.Show(ew.ToString());
            }
        }
    }
}
