/*
 * Shows the five player names passed in the navigation query and keeps a running score for each
 * player on that player's score button. Pressing a score button stores the player's number in
 * selected and unlocks the NewScore box. The Add or Subtract button then parses the button's
 * current content and the entered points, combines them, and writes the rounded total back to the
 * button. The button content is the only place a score is kept, so each update reads the text
 * shown there. NewScore is read-only except between a score button press and the box losing focus.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;

namespace ScoreKeeper
{
    public partial class ScorePage : PhoneApplicationPage
    {
        /// <summary>
        /// Number of the player, 1 to 5, whose score the Add and Subtract buttons change. It stays
        /// 0 until a score button is pressed, and while it is 0 those buttons change nothing. It
        /// keeps its value after NewScore loses focus.
        /// </summary>
        private int selected;
        // Constructor
        public ScorePage()
        {
            InitializeComponent();
            // Starts locked so points cannot be typed before a player is chosen; the score button
            // handlers unlock it.
            NewScore.IsReadOnly = true;
        }

        // Start game and set new player names
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // The keys P1 to P5 are the ones MainPage puts in the query. A box the user never
            // filled arrives as the placeholder text "Add Player" and is shown as "None" instead.
            string str = NavigationContext.QueryString["P1"];
            if (str.Equals("Add Player"))
                P1TextBlock.Text = "None";
            else
                P1TextBlock.Text = str;
            str = NavigationContext.QueryString["P2"];
            if (str.Equals("Add Player"))
                P2TextBlock.Text = "None";
            else
                P2TextBlock.Text = str;
            str = NavigationContext.QueryString["P3"];
            if (str.Equals("Add Player"))
                P3TextBlock.Text = "None";
            else
                P3TextBlock.Text = str;
            str = NavigationContext.QueryString["P4"];
            if (str.Equals("Add Player"))
                P4TextBlock.Text = "None";
            else
                P4TextBlock.Text = str;
            str = NavigationContext.QueryString["P5"];
            if (str.Equals("Add Player"))
                P5TextBlock.Text = "None";
            else
                P5TextBlock.Text = str;
            // Starts with no prompt until a player is chosen.
            PointText.Text = "";
            base.OnNavigatedTo(e);
        }

        // Change the current player and add/subtract mode
        private void P1ScoreButton_Click(object sender, RoutedEventArgs e)
        {
            // The box is made editable before it takes focus. The player number and prompt are
            // then set, so both the Add and Subtract buttons and the user know whose score the
            // next entry changes. The prompt uses the shown name, so an empty slot reads "Enter
            // points for None's score".
            NewScore.IsReadOnly = false;
            NewScore.Focus();
            selected = 1;
            PointText.Text = "Enter points for " + P1TextBlock.Text + "'s score";
        }

        private void NewScore_LostFocus(object sender, RoutedEventArgs e)
        {
            // Locks the box again and removes the prompt once the user moves away, but selected
            // keeps the last player, so a later Add or Subtract still applies to that player.
            NewScore.IsReadOnly = true;
            PointText.Text = "";
        }

        // Add to the player's score
        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            // An empty box means no points were entered, so nothing is parsed and no score
            // changes.
            if (NewScore.Text.Equals(""))
            {
                return;
            }
            if (selected == 1)
            {
                double total = 0;
                double add = 0;
                try
                {
                    // The running total is read back from the button's text, which holds the last
                    // value written with the N0 format. double.Parse with default styles accepts
                    // the group separators that format adds, so a shown 1,234 parses back to 1234
                    // in a culture that uses a comma separator.
                    total = double.Parse(P1ScoreButton.Content.ToString());
                    add = double.Parse(NewScore.Text);
                }
                catch (Exception ex)
                {
                    PointText.Text = "Couldn't add points Try again";
                    NewScore.Text = "";
                }
                total += add;
                // N0 rounds to a whole number with group separators, so fractional points do not
                // build up on screen. For example, 10 plus 2.4 is 12.4 and is shown as 12, and the
                // next update starts from 12, not 12.4.
                string newtotal = total.ToString("N0");
                P1ScoreButton.Content = newtotal;
                // Empties the box after each update, so the same points are not applied twice and
                // the next press needs a new entry.
                NewScore.Text = "";
            }
            else if (selected == 2)
            {
                double total = 0;
                double add = 0;
                try
                {
                    total = double.Parse(P2ScoreButton.Content.ToString());
                    add = double.Parse(NewScore.Text);
                }
                catch (Exception ex)
                {
                    PointText.Text = "Couldn't add points Try again";
                    NewScore.Text = "";
                }
                total += add;
                string newtotal = total.ToString("N0");
                P2ScoreButton.Content = newtotal;
                NewScore.Text = "";
            }
            else if (selected == 3)
            {
                double total = 0;
                double add = 0;
                try
                {
                    total = double.Parse(P3ScoreButton.Content.ToString());
                    add = double.Parse(NewScore.Text);
                }
                catch (Exception ex)
                {
                    PointText.Text = "Couldn't add points Try again";
                    NewScore.Text = "";
                }
                total += add;
                string newtotal = total.ToString("N0");
                P3ScoreButton.Content = newtotal;
                NewScore.Text = "";
            }
            else if (selected == 4)
            {
                double total = 0;
                double add = 0;
                try
                {
                    total = double.Parse(P4ScoreButton.Content.ToString());
                    add = double.Parse(NewScore.Text);
                }
                catch (Exception ex)
                {
                    PointText.Text = "Couldn't add points Try again";
                    NewScore.Text = "";
                }
                total += add;
                string newtotal = total.ToString("N0");
                P4ScoreButton.Content = newtotal;
                NewScore.Text = "";
            }
            else if (selected == 5)
            {
                double total = 0;
                double add = 0;
                try
                {
                    total = double.Parse(P5ScoreButton.Content.ToString());
                    add = double.Parse(NewScore.Text);
                }
                catch (Exception ex)
                {
                    PointText.Text = "Couldn't add points Try again";
                    NewScore.Text = "";
                }
                total += add;
                string newtotal = total.ToString("N0");
                P5ScoreButton.Content = newtotal;
                NewScore.Text = "";
            }
        }

        // Subtract from the player's score
        private void SubtractButton_Click(object sender, RoutedEventArgs e)
        {
            // Mirrors AddButton_Click, except that the entered points are taken away from the
            // total instead of added; an empty box again leaves every score unchanged.
            if (NewScore.Text.Equals(""))
            {
                return;
            }
            if (selected == 1)
            {
                double total = 0;
                double add = 0;
                try
                {
                    total = double.Parse(P1ScoreButton.Content.ToString());
                    add = double.Parse(NewScore.Text);
                }
                catch (Exception ex)
                {
                    PointText.Text = "Couldn't subtract points Try again";
                    NewScore.Text = "";
                }
                // Subtraction has no lower bound, so a total can go below zero; for example, 5
                // minus 8 gives -3, which N0 shows as -3 and which parses back the same way.
                total -= add;
                string newtotal = total.ToString("N0");
                P1ScoreButton.Content = newtotal;
                NewScore.Text = "";
            }
            else if (selected == 2)
            {
                double total = 0;
                double add = 0;
                try
                {
                    total = double.Parse(P2ScoreButton.Content.ToString());
                    add = double.Parse(NewScore.Text);
                }
                catch (Exception ex)
                {
                    PointText.Text = "Couldn't subtract points Try again";
                    NewScore.Text = "";
                }
                total -= add;
                string newtotal = total.ToString("N0");
                P2ScoreButton.Content = newtotal;
                NewScore.Text = "";
            }
            else if (selected == 3)
            {
                double total = 0;
                double add = 0;
                try
                {
                    total = double.Parse(P3ScoreButton.Content.ToString());
                    add = double.Parse(NewScore.Text);
                }
                catch (Exception ex)
                {
                    PointText.Text = "Couldn't subtract points Try again";
                    NewScore.Text = "";
                }
                total -= add;
                string newtotal = total.ToString("N0");
                P3ScoreButton.Content = newtotal;
                NewScore.Text = "";
            }
            else if (selected == 4)
            {
                double total = 0;
                double add = 0;
                try
                {
                    total = double.Parse(P4ScoreButton.Content.ToString());
                    add = double.Parse(NewScore.Text);
                }
                catch (Exception ex)
                {
                    PointText.Text = "Couldn't subtract points Try again";
                    NewScore.Text = "";
                }
                total -= add;
                string newtotal = total.ToString("N0");
                P4ScoreButton.Content = newtotal;
                NewScore.Text = "";
            }
            else if (selected == 5)
            {
                double total = 0;
                double add = 0;
                try
                {
                    total = double.Parse(P5ScoreButton.Content.ToString());
                    add = double.Parse(NewScore.Text);
                }
                catch (Exception ex)
                {
                    PointText.Text = "Couldn't subtract points Try again";
                    NewScore.Text = "";
                }
                total -= add;
                string newtotal = total.ToString("N0");
                P5ScoreButton.Content = newtotal;
                NewScore.Text = "";
            }
        }

        // Add/Subtract for players
        private void P2ScoreButton_Click(object sender, RoutedEventArgs e)
        {
            // Same steps as P1ScoreButton_Click, with the player number and name for the second
            // slot; the three handlers that follow differ only in those values.
            NewScore.IsReadOnly = false;
            NewScore.Focus();
            selected = 2;
            PointText.Text = "Enter points for " + P2TextBlock.Text + "'s score";
        }

        private void P3ScoreButton_Click(object sender, RoutedEventArgs e)
        {
            NewScore.IsReadOnly = false;
            NewScore.Focus();
            selected = 3;
            PointText.Text = "Enter points for " + P3TextBlock.Text + "'s score";
        }

        private void P4ScoreButton_Click(object sender, RoutedEventArgs e)
        {
            NewScore.IsReadOnly = false;
            NewScore.Focus();
            selected = 4;
            PointText.Text = "Enter points for " + P4TextBlock.Text + "'s score";
        }

        private void P5ScoreButton_Click(object sender, RoutedEventArgs e)
        {
            NewScore.IsReadOnly = false;
            NewScore.Focus();
            selected = 5;
            PointText.Text = "Enter points for " + P5TextBlock.Text + "'s score";
        }
    }
}
