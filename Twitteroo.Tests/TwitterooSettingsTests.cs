/*
 * Tests for the settings form. Each test opens the form with Show, edits its controls and presses
 * Save or Cancel. It then reloads Settings.Default from storage to check what was written, and can
 * reopen the form to check what it loads back. Account fields are checked through Security.Decrypt
 * with an empty second argument. The later tests check the data left from before, a cancelled edit
 * and a blank username.
 */
using NUnit.Framework;
using System.Windows.Forms;
using ObraRo.Twitteroo.Properties;

namespace ObraRo.Twitteroo.Tests {
  [TestFixture]
  public class TwitterooSettingsTests : TwitterooTest {
    /// <summary>
    /// Show rather than ShowDialog keeps control in the test, so it can set and click the controls
    /// directly.
    /// </summary>
    private static TwitterooSettings Open() {
      TwitterooSettings settings = new TwitterooSettings();
      settings.Show();
      return settings;
    }

    /// <summary>
    /// Asserts that the combo box kept the text, which catches a value it won't take.
    /// </summary>
    private static void Choose(Form settings, string name, string value) {
      Find<ComboBox>(settings, name).Text = value;
      Assert.AreEqual(value, Find<ComboBox>(settings, name).Text);
    }

    [Test]
    public void SaveStoresEveryFieldAccountEncryptedAndLoadsThemBack() {
      using (TwitterooSettings settings = Open()) {
        Find<TextBox>(settings, "txtUsername").Text = "jamie";
        Find<TextBox>(settings, "txtPassword").Text = "jamie-secret";
        Choose(settings, "ddlUpdateFrequency", "Every 5 minutes");
        Choose(settings, "ddlTimeline", "Show Public Timeline");
        Choose(settings, "ddlMainTransparency", "80%");
        Choose(settings, "ddlFontSize", "12");
        Choose(settings, "ddlNotificationOpacity", "50%");
        Choose(settings, "ddlNotificationLength", "8 seconds");
        Choose(settings, "ddlPlaySound", "Yes, please!");
        Find<Button>(settings, "btnSave").PerformClick();
      }

      // Reload reads the stored values again, so the checks below see what Save wrote rather than
      // the copy in memory.
      Settings.Default.Reload();
      Assert.AreNotEqual("jamie", Settings.Default.TwitterUsername);
      Assert.IsFalse(Settings.Default.TwitterPassword.Contains("jamie"));
      // The stored name differs from encrypting with an empty second argument, yet decrypting with
      // an empty second argument still returns the name.
      Assert.AreNotEqual(Security.Encrypt("jamie", string.Empty), Settings.Default.TwitterUsername);
      Assert.AreEqual("jamie", Security.Decrypt(Settings.Default.TwitterUsername, string.Empty));
      Assert.AreEqual("jamie-secret", Security.Decrypt(Settings.Default.TwitterPassword, string.Empty));
      // Choices are stored as numbers: "Every 5 minutes" as 300000 ms, "8 seconds" as 8000 ms, and
      // the percentages as fractions such as 80% as 0.8.
      Assert.AreEqual(300000, Settings.Default.UpdateFrequency);
      Assert.IsFalse(Settings.Default.ShowFriendsTimeline);
      Assert.AreEqual(0.8, Settings.Default.MainTransparency, 0.001);
      Assert.AreEqual(12, Settings.Default.FontSize);
      Assert.AreEqual(0.5, Settings.Default.NotificationOpacity, 0.001);
      Assert.AreEqual(8000, Settings.Default.ShowNotificationLength);
      Assert.IsTrue(Settings.Default.PlaySoundOnNewTweets);

      using (TwitterooSettings settings = Open()) {
        Assert.AreEqual("jamie", Find<TextBox>(settings, "txtUsername").Text);
        Assert.AreEqual("jamie-secret", Find<TextBox>(settings, "txtPassword").Text);
        Assert.AreEqual("Every 5 minutes", Find<ComboBox>(settings, "ddlUpdateFrequency").Text);
        Assert.AreEqual("Show Public Timeline", Find<ComboBox>(settings, "ddlTimeline").Text);
        Assert.AreEqual("80%", Find<ComboBox>(settings, "ddlMainTransparency").Text);
        Assert.AreEqual("12", Find<ComboBox>(settings, "ddlFontSize").Text);
        Assert.AreEqual("50%", Find<ComboBox>(settings, "ddlNotificationOpacity").Text);
        Assert.AreEqual("8 seconds", Find<ComboBox>(settings, "ddlNotificationLength").Text);
        Assert.AreEqual("Yes, please!", Find<ComboBox>(settings, "ddlPlaySound").Text);
      }
    }

    [Test]
    public void AnAccountSavedBeforeTheSaltWasStoredStillLoads() {
      // This username value was written with no salt stored beside it, and the form must still
      // decrypt it when it loads.
      Settings.Default.TwitterUsername = "C9eEvpNjpri7JsMF2zsASA==";
      Settings.Default.Save();

      using (TwitterooSettings settings = Open()) {
        Assert.AreEqual("alex", Find<TextBox>(settings, "txtUsername").Text);
      }
    }

    [Test]
    public void CancelKeepsTheOldValues() {
      using (TwitterooSettings settings = Open()) {
        Find<TextBox>(settings, "txtUsername").Text = "robin";
        // The values are changed and then cancelled, so the reload finds the name SetUp saved and
        // the default font size of 8.
        Choose(settings, "ddlFontSize", "18");
        Find<Button>(settings, "btnCancel").PerformClick();
      }

      Settings.Default.Reload();
      Assert.AreEqual("alex", Security.Decrypt(Settings.Default.TwitterUsername, string.Empty));
      Assert.AreEqual(8, Settings.Default.FontSize);
    }

    [Test]
    public void AnEmptyAccountIsStoredEmpty() {
      using (TwitterooSettings settings = Open()) {
        // A name of spaces only is stored as an empty string rather than encrypted.
        Find<TextBox>(settings, "txtUsername").Text = "  ";
        Find<Button>(settings, "btnSave").PerformClick();
      }

      Settings.Default.Reload();
      Assert.AreEqual(string.Empty, Settings.Default.TwitterUsername);
    }
  }
}
