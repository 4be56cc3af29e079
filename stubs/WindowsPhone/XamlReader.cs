// Stand-in for the phone's runtime: the XAML reader behind Application.LoadComponent.
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Controls;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlReader
    {
        internal static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        // The root element is the component itself; its handlers and named elements belong to it.
        internal static void Load(object component, XElement root)
        {
            Fill(component, root, component);
        }

        private static object Create(XElement element, object component)
        {
            string name = element.Name.LocalName;
            string space = element.Name.NamespaceName;
            Type type;
            if (space.StartsWith("clr-namespace:"))
            {
                // clr-namespace:NS;assembly=A
                string[] parts = space.Substring("clr-namespace:".Length).Split(";assembly=");
                type = Assembly.Load(parts[1]).GetType(parts[0] + "." + name);
            }
            else
            {
                Assembly runtime = typeof(UIElement).Assembly;
                type = runtime.GetType("System.Windows.Controls." + name) ?? runtime.GetType("System.Windows." + name);
            }
            object created = Activator.CreateInstance(type);
            Fill(created, element, component);
            return created;
        }

        private static void Fill(object target, XElement element, object component)
        {
            Type type = target.GetType();
            foreach (XAttribute attribute in element.Attributes())
            {
                if (attribute.IsNamespaceDeclaration)
                {
                    continue;
                }
                if (attribute.Name == Xaml + "Name")
                {
                    ((FrameworkElement)target).Name = attribute.Value;
                    (component as FrameworkElement)?.Names.Add(attribute.Value, target);
                    continue;
                }
                if (attribute.Name.Namespace == Xaml)
                {
                    continue;
                }
                EventInfo handled = type.GetEvent(attribute.Name.LocalName);
                if (handled != null)
                {
                    handled.AddEventHandler(target, Delegate.CreateDelegate(handled.EventHandlerType, component, attribute.Value));
                    continue;
                }
                PropertyInfo property = type.GetProperty(attribute.Name.LocalName);
                // Attribute text is converted only through Convert.ChangeType, so values that
                // Silverlight's XAML parser turns through type converters (brushes, thickness
                // strings) are not understood here.
                property.SetValue(target, Convert.ChangeType(attribute.Value, property.PropertyType));
            }
            foreach (XElement child in element.Elements())
            {
                string[] owned = child.Name.LocalName.Split('.');
                if (owned.Length == 2)
                {
                    // Owner.Property: the children fill that property's list.
                    var list = (IList)type.GetProperty(owned[1]).GetValue(target);
                    foreach (XElement item in child.Elements())
                    {
                        list.Add(Create(item, component));
                    }
                }
                else if (target is StackPanel panel)
                {
                    panel.Children.Add((UIElement)Create(child, component));
                }
                else
                {
                    ((ContentControl)target).Content = Create(child, component);
                }
            }
        }
    }
}
