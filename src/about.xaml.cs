/*
 * A static about page whose only code shows the app name and current city.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace CNBus
{
    public partial class about : PhoneApplicationPage
    {
        // 构造函数
        public about()
        {
            InitializeComponent();
            ApplicationTitle.Text = "公交帮手 " + myBus.cityName;
        }
    }
}
