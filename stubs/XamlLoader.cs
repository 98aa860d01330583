// Part of the stand-in phone: reads the XAML that the build embedded in the app into the stand-in's
// elements, as the phone's Application.LoadComponent does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Xml.Linq;
using Microsoft.Phone.Shell;

namespace Stubs
{
    static class XamlLoader
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        // The XAML of a file of the app, embedded under its path.
        static XElement Read(Assembly app, string file)
        {
            using (Stream stream = app.GetManifestResourceStream(file))
            {
                if (stream == null)
                    throw new InvalidOperationException("The app has no page " + file + ".");
                return XElement.Load(stream);
            }
        }

        // A new object of the class whose XAML is file.
        internal static object Create(Assembly app, string file)
        {
            Type type = app.GetType((string)Read(app, file).Attribute(X + "Class"), true);
            return Activator.CreateInstance(type, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        // Loads "/Assembly;component/file" into component, the root of its XAML.
        internal static void Load(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString;
            Dictionary<string, object> names = new Dictionary<string, object>();
            if (component is FrameworkElement root)
                root.Names = names;
            Fill(component, Read(component.GetType().Assembly, path.Substring(path.IndexOf(";component/") + 11)), component, names);
        }

        static void Fill(object target, XElement element, object root, Dictionary<string, object> names)
        {
            Type type = target.GetType();
            foreach (XAttribute a in element.Attributes())
            {
                if (a.Name == X + "Name")
                    names[a.Value] = target;
                // Namespaced and attached properties and markup extensions are not modelled.
                if (a.Name.Namespace != XNamespace.None || a.Name.LocalName.Contains('.') || a.Value.StartsWith("{"))
                    continue;
                EventInfo e = type.GetEvent(a.Name.LocalName);
                PropertyInfo property = type.GetProperty(a.Name.LocalName);
                // An attribute that names neither an event nor a writable property is skipped
                // here, whereas the phone's XAML parser raises an error.
                if (e != null)
                    e.AddEventHandler(target, Delegate.CreateDelegate(e.EventHandlerType, root, a.Value));
                else if (property != null && property.CanWrite)
                    property.SetValue(target, Convert.ChangeType(a.Value, property.PropertyType, CultureInfo.InvariantCulture));
            }
            foreach (XElement child in element.Elements())
            {
                string name = child.Name.LocalName;
                if (!name.Contains('.'))
                {
                    IList content = target is ApplicationBar bar ? bar.Buttons : ((FrameworkElement)target).Children;
                    content.Add(Create(child, root, names));
                    continue;
                }
                // A property element, Owner.Property: a list gets its items, else the property is set.
                PropertyInfo property = type.GetProperty(name.Substring(name.IndexOf('.') + 1));
                if (property == null)
                    continue;
                foreach (XElement item in child.Elements())
                {
                    if (property.GetValue(target) is IList list)
                        list.Add(Create(item, root, names));
                    else
                        property.SetValue(target, Create(item, root, names));
                }
            }
        }

        static object Create(XElement element, object root, Dictionary<string, object> names)
        {
            object created = Activator.CreateInstance(TypeOf(element.Name));
            if (created is DataTemplate template)
            {
                foreach (XAttribute a in element.Descendants().Attributes().Where(a => a.Value.StartsWith("{Binding ")))
                    template.Bindings.Add(a.Value.Substring(9).TrimEnd('}').Trim());
            }
            else
                Fill(created, element, root, names);
            return created;
        }

        // "clr-namespace:N;assembly=A" names the namespace N; the XAML presentation namespace holds
        // the controls and System.Windows.
        static Type TypeOf(XName name)
        {
            string ns = name.NamespaceName;
            string[] spaces = ns.StartsWith("clr-namespace:") ? new[] { ns.Substring(14).Split(';')[0] } : new[] { "System.Windows.Controls", "System.Windows" };
            foreach (string space in spaces)
            {
                Type type = typeof(XamlLoader).Assembly.GetType(space + "." + name.LocalName);
                if (type != null)
                    return type;
            }
            throw new InvalidOperationException("The stand-in phone has no element " + name.LocalName + ".");
        }
    }
}
