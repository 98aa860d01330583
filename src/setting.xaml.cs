using System;
using System.Windows;
using System.ComponentModel;
using Microsoft.Phone.Controls;
using System.IO.IsolatedStorage;

namespace CNBus
{
    public partial class setting : PhoneApplicationPage
    {
        /// <summary>
        /// Both keys are read back by App when the app launches.
        /// </summary>
        IsolatedStorageSettings set = IsolatedStorageSettings.ApplicationSettings;
        private bool isChange = false;
        public setting()
        {
            InitializeComponent();
            ApplicationTitle.Text = "公交帮手 " + myBus.cityName;
        }

        private void hubTile1_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            HubTile h = (HubTile)sender;
            if (h != null)
            {
                if (!set.Contains("cityId"))
                {
                    set.Add("cityId", h.Message);
                }
                else
                {
                    set["cityId"] = h.Message;
                }

                if (!set.Contains("cityName"))
                {
                    set.Add("cityName", h.Title);
                }
                else
                {
                    set["cityName"] = h.Title;
                }

                // Compared before myBus.cityId is overwritten; choosing the same city again leaves
                // the flag as it was.
                if (myBus.cityId != h.Message)
                    isChange = true;
                myBus.cityId = h.Message;
                myBus.cityName = h.Title;
                ApplicationTitle.Text = "公交帮手 " + myBus.cityName;
            }
        }

        protected override void OnBackKeyPress(CancelEventArgs e)
        {
            if (isChange)
            {
                // The earlier PivotPage1 took its title from the old city, so the back stack is
                // emptied and a new one is opened in place of going back.
                while (NavigationService.CanGoBack) { NavigationService.RemoveBackEntry(); }
                NavigationService.Navigate(new Uri("/PivotPage1.xaml", UriKind.Relative));
                e.Cancel = true;
                base.OnBackKeyPress(e);
            }
        }

        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            // After a change, the settings page leaves the back stack once the new main page is
            // shown; deferred so the back stack is changed only after this navigation has finished.
            if (isChange)
                System.Windows.Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    NavigationService.RemoveBackEntry();
                });
            base.OnNavigatedFrom(e);
        }
    }
}
