// Stand-in for the phone's controls (System.Windows.Controls, and Pivot, PivotItem, HubTile and
// WrapPanel of Microsoft.Phone.Controls and its toolkit) that the app's XAML and code use.
using System;
using System.Collections;
using System.Windows;
using System.Windows.Input;

namespace System.Windows.Controls
{
    /// <summary>
    /// Controls here only hold what the app sets and the host prints, with no layout or drawing;
    /// unlike the phone's, SelectionChangedEventArgs carries no added or removed items, and
    /// Pivot.SelectedIndex is a plain property that changes nothing but which item the host prints.
    /// </summary>
    public class Grid : FrameworkElement
    {
    }

    public class StackPanel : FrameworkElement
    {
    }

    public class ScrollViewer : FrameworkElement
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";
    }

    public class TextBox : FrameworkElement
    {
        public string Text { get; set; } = "";
    }

    public class ListBox : FrameworkElement
    {
        IEnumerable itemsSource;
        object selectedItem;

        public DataTemplate ItemTemplate { get; set; }
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        // New items clear the selection.
        public IEnumerable ItemsSource
        {
            get { return itemsSource; }
            set
            {
                itemsSource = value;
                SelectedItem = null;
            }
        }

        // SelectionChanged is raised only when the selection changes.
        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                if (value == selectedItem)
                    return;
                selectedItem = value;
                if (SelectionChanged != null)
                    SelectionChanged(this, new SelectionChangedEventArgs());
            }
        }
    }

    public class SelectionChangedEventArgs : EventArgs
    {
    }
}

namespace System.Windows.Input
{
    public class GestureEventArgs : EventArgs
    {
    }
}

namespace Microsoft.Phone.Controls
{
    public class Pivot : FrameworkElement
    {
        public string Title { get; set; }
        public int SelectedIndex { get; set; }
    }

    public class PivotItem : FrameworkElement
    {
        public string Header { get; set; }
    }

    public class HubTile : FrameworkElement
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public event EventHandler<GestureEventArgs> Tap;

        internal void OnTap()
        {
            if (Tap != null)
                Tap(this, new GestureEventArgs());
        }
    }

    public class WrapPanel : FrameworkElement
    {
    }
}

// Namespaces that PivotPage1.xaml.cs imports and uses nothing of.
namespace System.Windows.Documents
{
    class Unused
    {
    }
}

namespace System.Windows.Ink
{
    class Unused
    {
    }
}

namespace System.Windows.Media.Animation
{
    class Unused
    {
    }
}

namespace System.Windows.Shapes
{
    class Unused
    {
    }
}
