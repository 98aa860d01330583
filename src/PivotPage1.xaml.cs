/*
 * Searches the bundled bus database of the current city, by line number on the first pivot item
 * and by stop names on the second, and lists the hits in two list boxes. App-bar button 3 checks
 * the input and calls LineSearch or StationSearch. Each search switches on myBus.cityId to query
 * that city's own table, since each city is a separate row type with the same three columns. A
 * single hit opens view.xaml at once; tapping a listed line also opens it, after convertBusLine
 * maps the row to a common busLine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;


namespace CNBus
{
    public partial class PivotPage1 : PhoneApplicationPage
    {
        /// <summary>
        /// One read-only data context per page instance, opened on the bundled bus.sdf; every query
        /// on this page goes through it.
        /// </summary>
        busDB db = new busDB(busDB.ConnectionStr);
        public PivotPage1()
        {
            InitializeComponent();
            // The title is fixed when the page is built, so it keeps the city that was current
            // then; after a city change the settings page opens a new instance of this page
            // instead.
            PivotControl.Title = "公交帮手 " + myBus.cityName;
        }

        // 用户选择线路号
        private void listBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Replacing ItemsSource can clear the selection and raise this event with no item,
            // hence the null check.
            if (listBox1.SelectedItem != null)
            {
                busLine LItem = convertBusLine(listBox1.SelectedItem);
                // Line becomes the title and Cont the body text of view.xaml, which reads them
                // back from the query string under these two keys.
                NavigationService.Navigate(new Uri("/view.xaml?line=" + LItem.Line + "&cont=" + LItem.Cont, UriKind.Relative));
            }
        }

        /// <summary>
        /// Same as listBox1_SelectionChanged, for the station search list.
        /// </summary>
        private void listBox2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (listBox2.SelectedItem != null)
            {
                busLine LItem = convertBusLine(listBox2.SelectedItem);
                NavigationService.Navigate(new Uri("/view.xaml?line=" + LItem.Line + "&cont=" + LItem.Cont, UriKind.Relative));
            }
        }
        /// <summary>
        /// Copies the three columns of a row into a busLine; the cast must match myBus.cityId,
        /// which holds while the list was filled under the same city. Any other city id leaves the
        /// result null.
        /// </summary>
        busLine convertBusLine(object obj)
        {
            busLine line = null;
            // These four ids are the only cities the page handles; a new city needs a case here,
            // in both searches, a row class and a busDB table.
            switch (myBus.cityId)
            {
                case "shenzhen":
                    shenzhen s = obj as shenzhen;
                    line = new busLine { Line = s.Line, Cont = s.Cont, Number = s.Number };
                    break;
                case "shanghai":
                    shanghai ss = obj as shanghai;
                    line = new busLine { Line = ss.Line, Cont = ss.Cont, Number = ss.Number };
                    break;
                case "guangzhou":
                    guangzhou g = obj as guangzhou;
                    line = new busLine { Line = g.Line, Cont = g.Cont, Number = g.Number };
                    break;
                case "beijing":
                    beijing b = obj as beijing;
                    line = new busLine { Line = b.Line, Cont = b.Cont, Number = b.Number };
                    break;
            }
            return line;
        }

        // 转到设置页面
        private void appbar_button1_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/setting.xaml", UriKind.Relative));
        }

        /// <summary>
        /// Finds lines whose stop text Cont contains both names as substrings, in either order. An
        /// empty name adds no limit, so with start "A" and end "" every line whose Cont contains
        /// "A" matches.
        /// </summary>
        private void StationSearch(string start, string end)
        {
            try
            {
                // Each case repeats the same steps on its own table, since the four row types
                // share no base type.
                switch (myBus.cityId)
                {
                    case "shenzhen":
                        var bus0 =
                        from c in db.shenzhen
                        where (c.Cont.Contains(start) && c.Cont.Contains(end))
                        select c;
                        // Building the list runs the query here, inside the try, so database
                        // errors reach the message box.
                        List<shenzhen> results0 = new List<shenzhen>(bus0);
                        // One hit navigates straight away; the list below is still filled with
                        // that row.
                        if (results0.Count == 1)
                        {
                            NavigationService.Navigate(new Uri("/view.xaml?line=" + results0[0].Line + "&cont=" + results0[0].Cont, UriKind.Relative));
                        }
                        // An empty result gets a placeholder row reading Not Found. so the list is
                        // not blank; that row has no Cont and a Number of 0.
                        if (results0.Count == 0)
                            results0.Add(new shenzhen { Line = "Not Found." });
                        listBox2.ItemsSource = results0;
                        break;
                    case "guangzhou":
                        var bus1 =
                        from c in db.guangzhou
                        where (c.Cont.Contains(start) && c.Cont.Contains(end))
                        select c;
                        List<guangzhou> results1 = new List<guangzhou>(bus1);
                        if (results1.Count == 1)
                        {
                            NavigationService.Navigate(new Uri("/view.xaml?line=" + results1[0].Line + "&cont=" + results1[0].Cont, UriKind.Relative));
                        }
                        if (results1.Count == 0)
                            results1.Add(new guangzhou { Line = "Not Found." });
                        listBox2.ItemsSource = results1;
                        break;
                    case "shanghai":
                        var bus2 =
                        from c in db.shanghai
                        where (c.Cont.Contains(start) && c.Cont.Contains(end))
                        select c;
                        List<shanghai> results2 = new List<shanghai>(bus2);
                        if (results2.Count == 1)
                        {
                            NavigationService.Navigate(new Uri("/view.xaml?line=" + results2[0].Line + "&cont=" + results2[0].Cont, UriKind.Relative));
                        }
                        if (results2.Count == 0)
                            results2.Add(new shanghai { Line = "Not Found." });
                        listBox2.ItemsSource = results2;
                        break;
                    case "beijing":
                        var bus3 =
                        from c in db.beijing
                        where (c.Cont.Contains(start) && c.Cont.Contains(end))
                        select c;
                        List<beijing> results3 = new List<beijing>(bus3);
                        if (results3.Count == 1)
                        {
                            NavigationService.Navigate(new Uri("/view.xaml?line=" + results3[0].Line + "&cont=" + results3[0].Cont, UriKind.Relative));
                        }
                        if (results3.Count == 0)
                            results3.Add(new beijing { Line = "Not Found." });
                        listBox2.ItemsSource = results3;
                        break;
                }
            }
            catch (Exception ew)
            {
                MessageBox.Show(ew.Message);
            }
        }

        /// <summary>
        /// Compares textBox1 with the Number column, not the Line text. Input arriving through
        /// appbar_button3_Click has already passed TryParse as a nonzero int, so int.Parse here
        /// gets valid digits.
        /// </summary>
        private void LineSearch()
        {
            try
            {
                switch (myBus.cityId)
                {
                    case "shenzhen":
                        var bus0 =
                        from c in db.shenzhen
                        where c.Number.Equals(int.Parse(textBox1.Text))
                        select c;
                        List<shenzhen> results0 = new List<shenzhen>(bus0);
                        // One match opens view.xaml directly; several rows with the same Number
                        // stay in listBox1 for the user to pick.
                        if (results0.Count == 1)
                        {
                            NavigationService.Navigate(new Uri("/view.xaml?line=" + results0[0].Line + "&cont=" + results0[0].Cont, UriKind.Relative));
                        }
                        if (results0.Count == 0)
                            results0.Add(new shenzhen { Line = "Not Found." });
                        listBox1.ItemsSource = results0;
                        break;
                    case "guangzhou":
                        var bus1 =
                        from c in db.guangzhou
                        where c.Number.Equals(int.Parse(textBox1.Text))
                        select c;
                        List<guangzhou> results1 = new List<guangzhou>(bus1);
                        if (results1.Count == 1)
                        {
                            NavigationService.Navigate(new Uri("/view.xaml?line=" + results1[0].Line + "&cont=" + results1[0].Cont, UriKind.Relative));
                        }
                        if (results1.Count == 0)
                            results1.Add(new guangzhou { Line = "Not Found." });
                        listBox1.ItemsSource = results1;
                        break;
                    case "shanghai":
                        var bus2 =
                        from c in db.shanghai
                        where c.Number.Equals(int.Parse(textBox1.Text))
                        select c;
                        List<shanghai> results2 = new List<shanghai>(bus2);
                        if (results2.Count == 1)
                        {
                            NavigationService.Navigate(new Uri("/view.xaml?line=" + results2[0].Line + "&cont=" + results2[0].Cont, UriKind.Relative));
                        }
                        if (results2.Count == 0)
                            results2.Add(new shanghai { Line = "Not Found." });
                        listBox1.ItemsSource = results2;
                        break;
                    case "beijing":
                        var bus3 =
                        from c in db.beijing
                        where c.Number.Equals(int.Parse(textBox1.Text))
                        select c;
                        List<beijing> results3 = new List<beijing>(bus3);
                        if (results3.Count == 1)
                        {
                            NavigationService.Navigate(new Uri("/view.xaml?line=" + results3[0].Line + "&cont=" + results3[0].Cont, UriKind.Relative));
                        }
                        if (results3.Count == 0)
                            results3.Add(new beijing {Line="Not Found." });
                        listBox1.ItemsSource = results3;
                        break;
                }
            }
            catch (Exception ew)
            {
                MessageBox.Show(ew.Message);
            }
        }

        // 转到关于页面
        private void appbar_button2_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/about.xaml", UriKind.Relative));
        }

        /// <summary>
        /// The selected pivot item picks the search: 0 for line number, 1 for stations; any other
        /// index does nothing.
        /// </summary>
        private void appbar_button3_Click(object sender, EventArgs e)
        {
            this.Focus();//隐藏虚拟键盘
            switch (PivotControl.SelectedIndex)
            {
                case 0:
                    // TryParse writes 0 on failure, so empty text, non-digits, a number beyond int
                    // range and a literal 0 are all rejected alike; "12" passes as 12, while "abc"
                    // and "99999999999" give 0.
                    int isOK = 0;
                    int.TryParse(textBox1.Text, out isOK);
                    if (isOK == 0)
                    {
                        MessageBox.Show("请输入正确的线路号。");
                        break;
                    }
                    LineSearch();
                    break;
                case 1:
                    // Only both boxes empty is rejected; with one name filled, StationSearch
                    // matches on that name alone.
                    if (textBox2.Text == "" && textBox3.Text == "")
                    {
                        MessageBox.Show("请至少输入一个站台名称。");
                        break;
                    }
                    StationSearch(textBox2.Text, textBox3.Text);
                    break;
            }
        }
    }
}
