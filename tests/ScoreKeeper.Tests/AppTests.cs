using System;
using System.Windows;
using System.Windows.Controls;
using Xunit;

namespace ScoreKeeper.Tests
{
    // One class: the stand-in's current application and focus are shared statics.
    public class AppTests
    {
        [Fact]
        public void Start_ShowsMainPageWithFiveHints()
        {
            var app = new App();
            app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));

            Assert.Same(app.RootFrame, app.RootVisual);
            var page = Assert.IsType<MainPage>(app.RootFrame.Content);
            foreach (string name in new[] { "P1Text", "P2Text", "P3Text", "P4Text", "P5Text" })
            {
                Assert.Equal("Add Player", ((TextBox)page.FindName(name)).Text);
            }
        }
    }
}
