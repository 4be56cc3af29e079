// Stand-in for the phone's runtime: the Microsoft.Phone frame, page and lifetime service that the app and its views use.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Xml.Linq;

namespace Microsoft.Phone.Controls
{
    /// <summary>
    /// Navigate runs Show before it returns, so the Navigated event and OnNavigatedTo have already
    /// fired when the caller goes on; on a phone, navigation is asynchronous and these come later.
    /// </summary>
    public class PhoneApplicationPage : ContentControl
    {
        public NavigationService NavigationService { get; internal set; }

        public NavigationContext NavigationContext { get; internal set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }
    }

    public class PhoneApplicationFrame : ContentControl
    {
        private readonly Stack<PhoneApplicationPage> backStack = new Stack<PhoneApplicationPage>();

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public bool CanGoBack
        {
            get { return backStack.Count > 0; }
        }

        // Opens "/Page.xaml?k=v&..." as a new page of the view's x:Class, with the pairs as its query string.
        public bool Navigate(Uri source)
        {
            string text = source.OriginalString.Split('#')[0];
            int question = text.IndexOf('?');
            var query = new Dictionary<string, string>();
            if (question >= 0)
            {
                foreach (string pair in text.Substring(question + 1).Split('&'))
                {
                    string[] keyValue = pair.Split('=', 2);
                    query[keyValue[0]] = keyValue.Length > 1 ? Uri.UnescapeDataString(keyValue[1]) : "";
                }
                text = text.Substring(0, question);
            }
            Assembly app = Application.Current.GetType().Assembly;
            var view = app.GetManifestResourceStream(text.TrimStart('/'));
            if (view == null)
            {
                var failed = new NavigationFailedEventArgs(new InvalidOperationException("No view " + text));
                NavigationFailed?.Invoke(this, failed);
                if (!failed.Handled)
                {
                    throw failed.Exception;
                }
                return false;
            }
            string pageClass = XElement.Load(view).Attribute(XamlReader.Xaml + "Class").Value;
            var page = (PhoneApplicationPage)Activator.CreateInstance(app.GetType(pageClass));
            page.NavigationService = new NavigationService(this);
            page.NavigationContext = new NavigationContext(query);
            if (Content != null)
            {
                backStack.Push((PhoneApplicationPage)Content);
            }
            Show(page);
            return true;
        }

        public void GoBack()
        {
            Show(backStack.Pop());
        }

        private void Show(PhoneApplicationPage page)
        {
            Content = page;
            var e = new NavigationEventArgs();
            Navigated?.Invoke(this, e);
            page.OnNavigatedTo(e);
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }

        public IdleDetectionMode UserIdleDetectionMode { get; set; }

        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;

        public event EventHandler<ClosingEventArgs> Closing;

        internal void OnLaunching()
        {
            Launching?.Invoke(this, new LaunchingEventArgs());
        }

        internal void OnClosing()
        {
            Closing?.Invoke(this, new ClosingEventArgs());
        }
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }
}
