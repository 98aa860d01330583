// Stand-in for the phone's page navigation: PhoneApplicationFrame and PhoneApplicationPage of
// Microsoft.Phone.Controls, and NavigationService with its arguments of System.Windows.Navigation.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Stubs;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationFrame : UIElement
    {
        internal readonly Stack<PhoneApplicationPage> BackStack = new Stack<PhoneApplicationPage>();
        internal readonly NavigationService Service;
        internal PhoneApplicationPage Content { get; private set; }
        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public PhoneApplicationFrame()
        {
            Service = new NavigationService(this);
            // The phone navigates the app's frame to the first page.
            PhoneHost.Frame = this;
        }

        // Opens a new page of the class whose XAML is the file that source names, with its query.
        internal void Open(Uri source)
        {
            string[] parts = source.OriginalString.Split('?', 2);
            PhoneApplicationPage page;
            try
            {
                page = (PhoneApplicationPage)XamlLoader.Create(Application.Current.GetType().Assembly, parts[0].TrimStart('/'));
            }
            catch
            {
                if (NavigationFailed != null)
                    NavigationFailed(this, new NavigationFailedEventArgs());
                throw;
            }
            Dictionary<string, string> query = new Dictionary<string, string>();
            if (parts.Length > 1)
            {
                foreach (string pair in parts[1].Split('&'))
                {
                    string[] kv = pair.Split('=', 2);
                    query[Uri.UnescapeDataString(kv[0])] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1]) : "";
                }
            }
            page.NavigationContext = new NavigationContext { QueryString = query };
            Show(page, true);
        }

        // Leaves the current page, kept on the back stack when going forward, and shows page.
        internal void Show(PhoneApplicationPage page, bool forward)
        {
            if (Content != null)
            {
                Content.OnNavigatedFrom(new NavigationEventArgs());
                if (forward)
                    BackStack.Push(Content);
            }
            Content = page;
            page.NavigationService = Service;
            page.OnNavigatedTo(new NavigationEventArgs());
            if (Navigated != null)
                Navigated(this, new NavigationEventArgs());
        }
    }

    public class PhoneApplicationPage : FrameworkElement
    {
        public NavigationService NavigationService { get; internal set; }
        public NavigationContext NavigationContext { get; internal set; }
        public ApplicationBar ApplicationBar { get; set; }

        // Takes the focus from the text boxes, which hides the keyboard.
        public bool Focus()
        {
            return true;
        }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected internal virtual void OnNavigatedFrom(NavigationEventArgs e)
        {
        }

        protected internal virtual void OnBackKeyPress(CancelEventArgs e)
        {
        }
    }
}

namespace System.Windows.Navigation
{
    public sealed class NavigationService
    {
        readonly PhoneApplicationFrame frame;

        internal NavigationService(PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public bool CanGoBack
        {
            get { return frame.BackStack.Count > 0; }
        }

        // As on the phone, a navigation runs once the current input is handled.
        public bool Navigate(Uri source)
        {
            Deployment.Current.Dispatcher.BeginInvoke(() => frame.Open(source));
            return true;
        }

        public void GoBack()
        {
            Deployment.Current.Dispatcher.BeginInvoke(() => frame.Show(frame.BackStack.Pop(), false));
        }

        // Throws InvalidOperationException when the back stack is empty.
        public void RemoveBackEntry()
        {
            frame.BackStack.Pop();
        }
    }

    public sealed class NavigationContext
    {
        public IDictionary<string, string> QueryString { get; internal set; }
    }

    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationFailedEventArgs : EventArgs
    {
    }
}
