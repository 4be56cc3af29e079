/*
 * Drives the ScoreKeeper app through the Phone host with the same command lines a person would
 * type, then reads the named elements of the page on screen. The tests check the name hints on
 * MainPage, the names handed to ScorePage, score arithmetic and formatting, and what the Back key
 * does. Each command goes through Phone.Do, so a handler's exception reaches the app's
 * UnhandledException handler as it would on a device. Every test starts from a Phone that has just
 * launched the app on MainPage.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Shell;
using PhoneHost;
using Xunit;

namespace ScoreKeeper.Tests
{
    // One class: the stand-in's current application and focus are shared statics.
    public class PhoneTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so this builds a new App, launches it and
        /// shows MainPage before each test body runs.
        /// </summary>
        private readonly Phone phone = new Phone();

        private string Text(string name)
        {
            object element = phone.Page.FindName(name);
            // Looks the name up as a TextBox, then a TextBlock, then a Button; for a name that is
            // not on the page, the Button cast yields null and reading Content throws, failing the
            // test.
            return (element as TextBox)?.Text ?? (element as TextBlock)?.Text ?? ((Button)element).Content.ToString();
        }

        private void Do(params string[] lines)
        {
            foreach (string line in lines)
            {
                // The line is the failure message, so a command the host rejects is named in the
                // report.
                Assert.True(phone.Do(line), line);
            }
        }

        private void StartGame(params string[] lines)
        {
            Do(lines);
            Do("tap NewGameButton");
            // The name lines are typed on MainPage before the tap, and the check confirms that the
            // tap reached ScorePage.
            Assert.IsType<ScorePage>(phone.Page);
        }

        [Fact]
        public void Start_ShowsMainPageWithFiveHints()
        {
            Assert.Same(phone.App.RootFrame, phone.App.RootVisual);
            Assert.IsType<MainPage>(phone.Page);
            Assert.All(new[] { "P1Text", "P2Text", "P3Text", "P4Text", "P5Text" }, name => Assert.Equal("Add Player", Text(name)));
            Assert.Equal("New Game", Text("NewGameButton"));
        }

        [Fact]
        public void Names_HintClearsOnTapAndReturnsOnlyWhenLeftEmpty()
        {
            Do("tap P1Text");
            Assert.Equal("", Text("P1Text"));
            // "type" taps the box first, so typing into P2Text moves focus off P1Text, which is
            // still empty and so gets its hint back; tapping P3Text then leaves "Ann" in P2Text.
            Do("type P2Text Ann", "tap P3Text");
            Assert.Equal("Add Player", Text("P1Text"));
            Assert.Equal("Ann", Text("P2Text"));
        }

        [Fact]
        public void NewGame_ShowsNamesNoneAndZeroes()
        {
            StartGame("type P1Text Ann", "type P3Text Cy");
            // Boxes left at their hint arrive on ScorePage as "None".
            Assert.Equal(new[] { "Ann", "None", "Cy", "None", "None" }, Enumerable.Range(1, 5).Select(n => Text("P" + n + "TextBlock")));
            Assert.All(Enumerable.Range(1, 5), n => Assert.Equal("0", Text("P" + n + "ScoreButton")));
            Assert.True(((TextBox)phone.Page.FindName("NewScore")).IsReadOnly);
            Assert.Equal("", Text("PointText"));
        }

        [Fact]
        public void NewGame_NamesWithQueryCharactersArriveWhole()
        {
            // The stub's Navigate cuts at '#' and splits pairs on '&' and '=', so these names come
            // through whole only if they reach it escaped; the values are then unescaped with
            // Uri.UnescapeDataString.
            StartGame("type P1Text Tom & Jerry", "type P2Text #1", "type P3Text a=b");
            Assert.Equal(new[] { "Tom & Jerry", "#1", "a=b", "None", "None" }, Enumerable.Range(1, 5).Select(n => Text("P" + n + "TextBlock")));
        }

        [Fact]
        public void Pick_UnlocksAndPromptsUntilFocusLeaves()
        {
            StartGame("type P2Text Bob");
            var box = (TextBox)phone.Page.FindName("NewScore");
            Do("tap P2ScoreButton");
            Assert.False(box.IsReadOnly);
            Assert.Equal("Enter points for Bob's score", Text("PointText"));
            Do("tap AddButton");
            Assert.True(box.IsReadOnly);
            Assert.Equal("", Text("PointText"));
        }

        [Fact]
        public void Add_AddsFormattedAndKeepsTotalOnEmptyOrBadPoints()
        {
            StartGame();
            // No player is picked yet, so NewScore is read-only and Do drops the typed "9"; the
            // add leaves P1 at 0.
            Do("type NewScore 9", "tap AddButton");
            Assert.Equal("0", Text("P1ScoreButton"));
            Do("tap P1ScoreButton", "type NewScore 1234.4", "tap AddButton");
            // 0 + 1234.4 is shown as "1,234": rounded to a whole number and grouped by thousands.
            Assert.Equal("1,234", Text("P1ScoreButton"));
            Assert.Equal("", Text("NewScore"));
            // 1,234 + 1 = 1,235, then the second add with NewScore left empty keeps 1,235.
            Do("tap P1ScoreButton", "type NewScore 1", "tap AddButton", "tap P1ScoreButton", "tap AddButton");
            Assert.Equal("1,235", Text("P1ScoreButton"));
            Do("tap P1ScoreButton", "type NewScore x", "tap AddButton");
            Assert.Equal("Couldn't add points Try again", Text("PointText"));
            Assert.Equal("1,235", Text("P1ScoreButton"));
        }

        [Fact]
        public void Subtract_GoesBelowZeroAndKeepsTotalOnBadPoints()
        {
            StartGame();
            Do("tap P4ScoreButton", "type NewScore 5", "tap AddButton", "tap P4ScoreButton", "type NewScore 8", "tap SubtractButton");
            // 0 + 5 − 8 = −3, so totals are allowed to go below zero.
            Assert.Equal("-3", Text("P4ScoreButton"));
            Do("tap P4ScoreButton", "type NewScore x", "tap SubtractButton");
            Assert.Equal("Couldn't subtract points Try again", Text("PointText"));
            Assert.Equal("-3", Text("P4ScoreButton"));
        }

        [Fact]
        public void PlayAgain_BackKeepsNamesNewGameStartsAtZeroBackCloses()
        {
            int closings = 0;
            // Subscribed after launch, so only a Closing raised by the last Back is counted.
            PhoneApplicationService.Current.Closing += (sender, e) => closings++;
            StartGame("type P1Text Ann");
            Do("tap P1ScoreButton", "type NewScore 5", "tap AddButton", "back");
            // Back pops the MainPage instance kept on the frame's back stack, so the typed name is
            // still there.
            Assert.Equal("Ann", Text("P1Text"));
            StartGame();
            Assert.Equal("0", Text("P1ScoreButton"));
            // The first Back returns from the second ScorePage to MainPage; the back stack is then
            // empty, so the second Back closes the app.
            Do("back", "back");
            Assert.True(phone.Closed);
            Assert.Equal(1, closings);
        }
    }
}
