// The stand-in phone itself: launches the app as the phone does, reads the user's actions from a
// text input, one a line, and prints the screen after each.
using System;
using System.ComponentModel;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace Stubs
{
    /// <summary>
    /// Run points Screen at output, makes a fresh Deployment so no call queued in an earlier run
    /// survives, opens the settings, then launches the app on the first pass and acts on one input
    /// line on each later pass. After each step the dispatcher queue runs, so Print shows the page
    /// a step navigated to; an exception from the step or the queue goes to
    /// Application.UnhandledException, and when no handler sets Handled the run returns 1. An
    /// uncancelled Back with no back entry sets closing, and Close raises Closing, saves the
    /// settings and returns 0.
    /// </summary>
    public static class PhoneHost
    {
        internal static TextWriter Screen = Console.Out;
        internal static PhoneApplicationFrame Frame;
        static bool closing;

        // Runs the app of type appType on the actions of input; its settings are kept in dataFolder
        // (null: the app's folder of the user's data). Returns 1 when an unhandled exception ended it.
        public static int Run(Type appType, TextReader input, TextWriter output, string dataFolder)
        {
            Screen = output;
            closing = false;
            Deployment.Current = new Deployment();
            IsolatedStorageSettings.Open(dataFolder ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), appType.Assembly.GetName().Name));
            string line = null;
            do
            {
                try
                {
                    if (line == null)
                        Launch(appType);
                    else
                        Act(line);
                    if (closing)
                        return Close();
                    Deployment.Current.Dispatcher.Run();
                }
                catch (Exception ex)
                {
                    if (Application.Current == null || !Application.Current.Raise())
                    {
                        output.WriteLine("The app ended on an unhandled exception: " + ex);
                        return 1;
                    }
                }
                Print();
            }
            while ((line = input.ReadLine()) != null);
            return Close();
        }

        // Creates the app, raises Launching and opens the manifest's start page.
        static void Launch(Type appType)
        {
            Activator.CreateInstance(appType, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DoNotWrapExceptions, null, null, null);
            PhoneApplicationService.Current.OnLaunching();
            XElement manifest;
            using (Stream stream = appType.Assembly.GetManifestResourceStream("WMAppManifest.xml"))
                manifest = XElement.Load(stream);
            Frame.Service.Navigate(new Uri("/" + (string)manifest.Descendants("DefaultTask").First().Attribute("NavigationPage"), UriKind.Relative));
        }

        static int Close()
        {
            PhoneApplicationService.Current.OnClosing();
            IsolatedStorageSettings.ApplicationSettings.Save();
            Screen.WriteLine("(the app closed)");
            return 0;
        }

        // type NAME TEXT, tap NAME, pivot N, select NAME N, back.
        static void Act(string line)
        {
            Screen.WriteLine("> " + line);
            string[] action = line.Split(' ', 3).Concat(new[] { "", "" }).ToArray();
            PhoneApplicationPage page = Frame.Content;
            object named = page.FindName(action[1]);
            Pivot pivot = PivotOf(page);
            int n;
            if (action[0] == "type" && named is TextBox box)
                box.Text = action[2];
            else if (action[0] == "tap" && named is HubTile tile)
                tile.OnTap();
            else if (action[0] == "tap" && named is ApplicationBarIconButton button)
                button.OnClick();
            else if (action[0] == "pivot" && pivot != null && int.TryParse(action[1], out n) && n >= 0 && n < pivot.Children.Count)
                pivot.SelectedIndex = n;
            else if (action[0] == "select" && named is ListBox list && list.ItemsSource != null && int.TryParse(action[2], out n) && n >= 0 && n < list.ItemsSource.Cast<object>().Count())
                list.SelectedItem = list.ItemsSource.Cast<object>().ElementAt(n);
            else if (action[0] == "back")
                Back(page);
            else
                Screen.WriteLine("(no such action on this screen)");
        }

        // The Back key: the page may cancel it; else the app goes back, or closes on its first page.
        static void Back(PhoneApplicationPage page)
        {
            CancelEventArgs e = new CancelEventArgs();
            page.OnBackKeyPress(e);
            if (e.Cancel)
                return;
            if (Frame.Service.CanGoBack)
                Frame.Service.GoBack();
            else
                closing = true;
        }

        static Pivot PivotOf(FrameworkElement element)
        {
            return element as Pivot ?? element.Children.Select(PivotOf).FirstOrDefault(p => p != null);
        }

        // The page's texts, text boxes, list items, tiles and app-bar buttons, each with its x:Name;
        // of a pivot, only the shown item.
        static void Print()
        {
            PhoneApplicationPage page = (Application.Current.RootVisual as PhoneApplicationFrame)?.Content;
            if (page == null)
            {
                Screen.WriteLine("(splash screen)");
                return;
            }
            Screen.WriteLine("== " + page.GetType().Name);
            Print(page, page);
            if (page.ApplicationBar != null && page.ApplicationBar.IsVisible)
                Screen.WriteLine("app bar: " + string.Join(" | ", page.ApplicationBar.Buttons.Select(b => NameOf(page, b) + b.Text)));
            Screen.WriteLine();
        }

        static void Print(PhoneApplicationPage page, FrameworkElement element)
        {
            string name = NameOf(page, element);
            if (element is TextBlock block && block.Text != "")
                Screen.WriteLine(name + block.Text);
            else if (element is TextBox box)
                Screen.WriteLine(name + "[" + box.Text + "]");
            else if (element is HubTile tile)
                Screen.WriteLine(name + "[" + tile.Title + " " + tile.Message + "]");
            else if (element is PivotItem item)
                Screen.WriteLine("<" + item.Header + ">");
            else if (element is Pivot pivot)
            {
                Screen.WriteLine(name + pivot.Title);
                Print(page, pivot.Children[pivot.SelectedIndex]);
                return;
            }
            else if (element is ListBox list)
            {
                Screen.WriteLine(name.TrimEnd());
                int n = 0;
                foreach (object row in list.ItemsSource ?? new object[0])
                {
                    object[] values = list.ItemTemplate.Bindings.Select(b => row.GetType().GetProperty(b)?.GetValue(row)).ToArray();
                    Screen.WriteLine("  " + n++ + ". " + string.Join(" | ", values.Where(v => v != null)));
                }
            }
            foreach (FrameworkElement child in element.Children)
                Print(page, child);
        }

        static string NameOf(PhoneApplicationPage page, object element)
        {
            string name = page.Names?.FirstOrDefault(kv => kv.Value == element).Key;
            return name == null ? "" : name + ": ";
        }
    }
}
