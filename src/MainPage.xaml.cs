/*
 * A bare page that only loads its XAML and adds no behavior.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Data.Linq;

namespace CNBus
{
    public partial class MainPage : PhoneApplicationPage
    {
        // 构造函数
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
