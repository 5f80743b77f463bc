/*
 * Tests for inserting a shortened address into the status box, and for the shortening library
 * itself. The dialog handler is registered with OnDialog before the link is clicked. The click
 * shows the dialog modally, and only the callback's timer can act inside that loop. The last test
 * calls the library directly, first with the configured key and then with another key.
 */
using System;
using System.Windows.Forms;
using NUnit.Framework;
using ObraRo.Rurl;
using ObraRo.Twitteroo.Properties;

namespace ObraRo.Twitteroo.Tests {
  [TestFixture]
  public class ShortUrlTests : TwitterooTest {
    /// <summary>
    /// Raises the link's click handler with its first link, as a mouse click would; it opens the
    /// dialog modally and returns after the dialog closes.
    /// </summary>
    private static void ClickInsertShortUrl(TwitterooView view) {
      LinkLabel link = Find<LinkLabel>(view, "lnkShortUrl");
      Raise(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
    }

    [Test]
    public void AShortUrlIsInsertedWhereTheCursorWas() {
      TwitterooView view = StartView();
      TextBox status = Find<TextBox>(view, "txtStatus");
      // There are two spaces, and the caret at index 5 sits between them, so the address lands
      // with one space on each side.
      status.Text = "Read  today";
      status.SelectionStart = 5;
      // Set inside the dialog callback, which runs before ClickInsertShortUrl returns.
      string shortUrl = null;
      OnDialog<TwitterooRurl>(dialog => {
        Find<TextBox>(dialog, "txtLongUrl").Text = "http://example.com/a/rather/long/address?to=shorten";
        Find<Button>(dialog, "btnOk").PerformClick();
        shortUrl = dialog.Rurl;
      });

      ClickInsertShortUrl(view);

      StringAssert.StartsWith("http://urlshortener.example/", shortUrl);
      Assert.AreEqual("Read " + shortUrl + " today", status.Text);
    }

    [Test]
    public void AMistakeShowsTheServicesMessageAndInsertsNothing() {
      TwitterooView view = StartView();
      TextBox status = Find<TextBox>(view, "txtStatus");
      status.Text = "Unchanged";
      string shown = null;
      OnDialog<TwitterooRurl>(dialog => {
        Find<TextBox>(dialog, "txtLongUrl").Text = "not a url";
        Find<Button>(dialog, "btnOk").PerformClick();
        shown = Find<Label>(dialog, "lblError").Text;
        // A refused address keeps the dialog open and shows the service's message.
        Assert.IsTrue(dialog.Visible);
        Find<TextBox>(dialog, "txtLongUrl").Text = string.Empty;
        Find<Button>(dialog, "btnOk").PerformClick();
        // An empty address leaves Rurl as an empty string, not null.
        Assert.AreEqual(string.Empty, dialog.Rurl);
        // Cancel closes the dialog, and the status text must stay as it was.
        Find<Button>(dialog, "btnCancel").PerformClick();
      });

      ClickInsertShortUrl(view);

      StringAssert.Contains("Invalid URL: not a url", shown);
      Assert.AreEqual("Unchanged", status.Text);
    }

    [Test]
    public void CreateRurlGivesAShortUrlOrCarriesTheServicesRefusal() {
      StringAssert.StartsWith("http://urlshortener.example/",
        RurlLib.CreateRurl("https://example.org/one", Settings.Default.RurlApiKey));

      // With a wrong key, the library throws a plain Exception whose message carries the service's
      // refusal.
      Exception refused = Assert.Throws<Exception>(() => RurlLib.CreateRurl("https://example.org/one", "another key"));
      StringAssert.Contains("Invalid API key.", refused.Message);
    }
  }
}
