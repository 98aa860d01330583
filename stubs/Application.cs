// Stand-in for the phone's System.Windows: the application object, the dispatcher, MessageBox and
// the element base classes, with only the members that the app calls.
using System.Collections.Generic;
using System.Windows.Interop;
using System.Windows.Threading;
using Stubs;

namespace System.Windows
{
    public class Application
    {
        public static Application Current { get; private set; }
        public SilverlightHost Host { get; } = new SilverlightHost();
        public UIElement RootVisual { get; set; }
        public List<object> ApplicationLifetimeObjects { get; } = new List<object>();
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public Application()
        {
            Current = this;
        }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator);
        }

        // Raises UnhandledException; true when a handler set Handled.
        internal bool Raise()
        {
            ApplicationUnhandledExceptionEventArgs e = new ApplicationUnhandledExceptionEventArgs();
            if (UnhandledException != null)
                UnhandledException(this, e);
            return e.Handled;
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public class Deployment
    {
        public static Deployment Current { get; internal set; } = new Deployment();
        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public static class MessageBox
    {
        // The phone shows a dialog; here its text goes on the screen.
        public static void Show(string messageBoxText)
        {
            PhoneHost.Screen.WriteLine("[MessageBox] " + messageBoxText);
        }
    }

    public class UIElement
    {
    }

    public class FrameworkElement : UIElement
    {
        // Child elements in XAML order: a panel's children, a content control's content, a pivot's items.
        internal List<FrameworkElement> Children { get; } = new List<FrameworkElement>();
        // The x:Name scope of a XAML root.
        internal Dictionary<string, object> Names { get; set; }

        public object FindName(string name)
        {
            object found = null;
            if (Names != null)
                Names.TryGetValue(name, out found);
            return found;
        }
    }

    public class DataTemplate
    {
        // The {Binding X} paths of the template, so the screen can show each item's X.
        internal List<string> Bindings { get; } = new List<string>();
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        readonly Queue<Action> queue = new Queue<Action>();

        public void BeginInvoke(Action a)
        {
            queue.Enqueue(a);
        }

        // Runs what is queued, and what that queues, once the current input is handled.
        internal void Run()
        {
            while (queue.Count > 0)
                queue.Dequeue()();
        }
    }
}
