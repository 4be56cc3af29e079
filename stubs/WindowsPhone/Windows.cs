// Stand-in for the phone's runtime: the System.Windows types that the app and its views use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
            // A new app starts with no control focused.
            Controls.Control.Focused = null;
        }

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public IList ApplicationLifetimeObjects { get; } = new List<object>();

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        // Reads the view that the Uri "/Assembly;component/Name.xaml" names into the component.
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            using (Stream view = Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]))
            {
                XamlReader.Load(component, XElement.Load(view));
            }
        }

        // Returns whether a handler marked the exception handled.
        internal bool OnUnhandledException(Exception exception)
        {
            var e = new ApplicationUnhandledExceptionEventArgs(exception);
            UnhandledException?.Invoke(this, e);
            return e.Handled;
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex)
        {
            ExceptionObject = ex;
        }

        public Exception ExceptionObject { get; private set; }

        public bool Handled { get; set; }
    }

    /// <summary>
    /// Carries no OriginalSource, unlike Silverlight's RoutedEventArgs, so a handler cannot tell
    /// which element raised the event.
    /// </summary>
    public class RoutedEventArgs : EventArgs
    {
    }

    public class UIElement
    {
    }

    public class FrameworkElement : UIElement
    {
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();

        public string Name { get; set; }

        public object FindName(string name)
        {
            object element;
            Names.TryGetValue(name, out element);
            return element;
        }
    }
}

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        internal static Control Focused;

        public event EventHandler<RoutedEventArgs> GotFocus;

        public event EventHandler<RoutedEventArgs> LostFocus;

        /// <summary>
        /// Always takes focus and returns true, even for a read-only box; Silverlight returns false
        /// when the control cannot take focus, such as when it is disabled or not visible.
        /// </summary>
        public bool Focus()
        {
            if (Focused == this)
            {
                return true;
            }
            Control old = Focused;
            Focused = this;
            old?.LostFocus?.Invoke(old, new RoutedEventArgs());
            GotFocus?.Invoke(this, new RoutedEventArgs());
            return true;
        }
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }
    }

    public class Button : ContentControl
    {
        public event EventHandler<RoutedEventArgs> Click;

        internal void OnClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class TextBox : Control
    {
        public string Text { get; set; } = "";

        public bool IsReadOnly { get; set; }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";
    }

    public class StackPanel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
    }
}

namespace System.Windows.Navigation
{
    public class NavigationService
    {
        private readonly Microsoft.Phone.Controls.PhoneApplicationFrame frame;

        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public bool Navigate(Uri source)
        {
            return frame.Navigate(source);
        }
    }

    public class NavigationContext
    {
        internal NavigationContext(IDictionary<string, string> queryString)
        {
            QueryString = queryString;
        }

        public IDictionary<string, string> QueryString { get; private set; }
    }

    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationFailedEventArgs : EventArgs
    {
        internal NavigationFailedEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }

        public bool Handled { get; set; }
    }
}
