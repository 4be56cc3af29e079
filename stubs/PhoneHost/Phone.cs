// Stand-in for the phone: starts the app as the system does, prints its screen, and hands on a
// person's taps and typing, one line each (tap NAME, type NAME TEXT, back).
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using ScoreKeeper;

namespace PhoneHost
{
    public class Phone
    {
        public Phone()
        {
            App = new App();
            Run(() =>
            {
                PhoneApplicationService.Current.OnLaunching();
                App.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            });
        }

        public App App { get; private set; }

        public bool Closed { get; private set; }

        // The page on screen: the frame under RootVisual shows it.
        public PhoneApplicationPage Page
        {
            get { return (PhoneApplicationPage)((ContentControl)Application.Current.RootVisual).Content; }
        }

        public static int Main()
        {
            try
            {
                var phone = new Phone();
                Console.Write(phone.Screen());
                string line;
                while (!phone.Closed && (line = Console.ReadLine()) != null)
                {
                    if (!phone.Do(line))
                    {
                        Console.WriteLine("Try: tap NAME, type NAME TEXT, or back");
                    }
                    Console.Write(phone.Closed ? "The app has closed.\n" : phone.Screen());
                }
                return 0;
            }
            catch (Exception exception)
            {
                // Unhandled by the app: it ends, as it would on a phone.
                Console.WriteLine(exception);
                return 1;
            }
        }

        // Returns false when the line is not something a person can do on this screen.
        public bool Do(string line)
        {
            string[] words = line.Trim().Split(' ', 3);
            var control = words.Length > 1 ? Page.FindName(words[1]) as Control : null;
            if (words[0] == "tap" && control != null)
            {
                Run(() => Tap(control));
            }
            else if (words[0] == "type" && control is TextBox box && words.Length == 3)
            {
                Run(() =>
                {
                    Tap(box);
                    if (!box.IsReadOnly)
                    {
                        box.Text += words[2];
                    }
                });
            }
            else if (line.Trim() == "back")
            {
                Run(Back);
            }
            else
            {
                return false;
            }
            return true;
        }

        public string Screen()
        {
            var screen = new StringBuilder("== " + Page.GetType().Name + " ==\n");
            foreach (UIElement element in ((StackPanel)Page.Content).Children)
            {
                var named = (FrameworkElement)element;
                screen.Append(named.Name + ": ");
                if (element is TextBox box)
                {
                    screen.Append("[" + box.Text + "]" + (box.IsReadOnly ? " read-only" : ""));
                }
                else if (element is TextBlock block)
                {
                    screen.Append("\"" + block.Text + "\"");
                }
                else if (element is Button button)
                {
                    screen.Append("(" + button.Content + ")");
                }
                screen.Append(Control.Focused == element ? " <focused>\n" : "\n");
            }
            return screen.ToString();
        }

        private static void Tap(Control control)
        {
            control.Focus();
            (control as Button)?.OnClick();
        }

        // The Back key: the page behind, else the app closes.
        private void Back()
        {
            if (App.RootFrame.CanGoBack)
            {
                App.RootFrame.GoBack();
            }
            else
            {
                PhoneApplicationService.Current.OnClosing();
                Closed = true;
            }
        }

        // An exception from the app's handlers goes to Application.UnhandledException; unhandled, it ends the app.
        private void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                if (!App.OnUnhandledException(exception))
                {
                    throw;
                }
            }
        }
    }
}
