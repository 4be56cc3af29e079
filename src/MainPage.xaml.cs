/*
 * Collects up to five player names on the start page and passes them to the score page in a
 * navigation query string. Each name box shows the placeholder "Add Player" when empty. Its
 * GotFocus handler clears the placeholder so typing starts from blank, and its LostFocus handler
 * puts it back if the box is left empty. An untouched box therefore sends the placeholder text
 * itself, which ScorePage turns into "None".
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;

namespace ScoreKeeper
{
    public partial class MainPage : PhoneApplicationPage
    {
        // Constructor
        public MainPage()
        {
            InitializeComponent();
        }

        // Button to start the game and go to next score page
        private void NewGameButton_Click(object sender, RoutedEventArgs e)
        {
            string P1 = P1Text.Text;
            string P2 = P2Text.Text;
            string P3 = P3Text.Text;
            string P4 = P4Text.Text;
            string P5 = P5Text.Text;
            // Each name is escaped with Uri.EscapeDataString so that spaces, & or = inside a name
            // cannot split or end a query parameter; for example, a name of Tom & Jo is sent as
            // Tom%20%26%20Jo. The keys P1 to P5 must match the ones ScorePage reads.
            string navString = string.Format("/ScorePage.xaml?P1={0}&P2={1}&P3={2}&P4={3}&P5={4}", Uri.EscapeDataString(P1), Uri.EscapeDataString(P2), Uri.EscapeDataString(P3), Uri.EscapeDataString(P4), Uri.EscapeDataString(P5));
            // The path is relative to the application package, so the Uri is built with
            // UriKind.Relative; this string would not parse as an absolute Uri.
            Uri testUri = new Uri(navString, UriKind.Relative);

            NavigationService.Navigate(testUri);
        }

        // Text boxes for adding names for players
        private void P1Text_GotFocus(object sender, RoutedEventArgs e)
        {
            // The comparison is exact and case-sensitive, so only the untouched placeholder is
            // cleared and a typed name is kept.
            if (P1Text.Text.Equals("Add Player"))
            {
                P1Text.Text = "";
            }
        }

        private void P1Text_LostFocus(object sender, RoutedEventArgs e)
        {
            if (P1Text.Text.Equals(""))
            {
                P1Text.Text = "Add Player";
            }
        }

        private void P2Text_GotFocus(object sender, RoutedEventArgs e)
        {
            if (P2Text.Text.Equals("Add Player"))
            {
                P2Text.Text = "";
            }
        }

        private void P2Text_LostFocus(object sender, RoutedEventArgs e)
        {
            if (P2Text.Text.Equals(""))
            {
                P2Text.Text = "Add Player";
            }
        }

        private void P3Text_GotFocus(object sender, RoutedEventArgs e)
        {
            if (P3Text.Text.Equals("Add Player"))
            {
                P3Text.Text = "";
            }
        }

        private void P3Text_LostFocus(object sender, RoutedEventArgs e)
        {
            if (P3Text.Text.Equals(""))
            {
                P3Text.Text = "Add Player";
            }
        }

        private void P4Text_GotFocus(object sender, RoutedEventArgs e)
        {
            if (P4Text.Text.Equals("Add Player"))
            {
                P4Text.Text = "";
            }
        }

        private void P4Text_LostFocus(object sender, RoutedEventArgs e)
        {
            if (P4Text.Text.Equals(""))
            {
                P4Text.Text = "Add Player";
            }
        }

        private void P5Text_GotFocus(object sender, RoutedEventArgs e)
        {
            if (P5Text.Text.Equals("Add Player"))
            {
                P5Text.Text = "";
            }
        }

        private void P5Text_LostFocus(object sender, RoutedEventArgs e)
        {
            if (P5Text.Text.Equals(""))
            {
                P5Text.Text = "Add Player";
            }
        }
    }
} 
