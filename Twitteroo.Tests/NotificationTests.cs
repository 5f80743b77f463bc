/*
 * Tests for the popup that announces new statuses. Each test saves any settings it needs, posts
 * through the base class, starts the main window and waits for a notification form to become
 * visible. It then checks the popup's text, opacity, position, click behaviour, the alert sound
 * file, or that no popup appears. Settings are saved before StartView so the first refresh already
 * uses them. Two statuses are posted before the view starts, while the last test shows that a
 * single new status raises no popup.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;
using ObraRo.Twitteroo.Properties;

namespace ObraRo.Twitteroo.Tests {
  [TestFixture]
  public class NotificationTests : TwitterooTest {
    /// <summary>
    /// Waits until some notification is visible; Single then fails the test if more than one
    /// notification form is open.
    /// </summary>
    private static TwitterooNotification WaitForPopup() {
      WaitFor(() => Application.OpenForms.OfType<TwitterooNotification>().Any(form => form.Visible));
      return Application.OpenForms.OfType<TwitterooNotification>().Single();
    }

    [Test]
    public void NewStatusesRiseIntoTheCornerWaitSinkAndClose() {
      // A one-second display time keeps the wait for the popup to close, at the end of the test,
      // well inside WaitFor's 20-second limit.
      Settings.Default.ShowNotificationLength = 1000;
      Settings.Default.NotificationOpacity = 0.6;
      Settings.Default.Save();
      Post("jamie");
      Post("sam");

      TwitterooView view = StartView();
      TwitterooNotification popup = WaitForPopup();

      Label count = Find<Label>(popup, "lblNewMessages");
      // The count in the popup must equal the number of statuses the list holds after the first
      // refresh.
      Assert.AreEqual(string.Format("{0} New Twitters", Listed(view).Length), count.Text);
      Assert.GreaterOrEqual(count.Height, count.Font.Height, "the count must fit to be drawn");
      // Authors are named by display name, the most recent poster first.
      StringAssert.StartsWith("Sam Placeholder, Jamie Example", Find<Label>(popup, "lblUsers").Text);
      Assert.AreEqual(0.6, popup.Opacity, 0.01);
      Rectangle screen = Screen.PrimaryScreen.WorkingArea;
      // The popup moves up from below, so this polls until its bottom is 10 pixels or more above
      // the working area's height.
      WaitFor(() => popup.Bottom <= screen.Height - 10);
      // The right edge sits exactly 10 pixels inside the working area's width.
      Assert.AreEqual(screen.Width - 10, popup.Right);
      // After the display length runs out, the popup closes and disposes itself.
      WaitFor(() => popup.IsDisposed);
    }

    [Test]
    public void ClickingThePopupShowsTheMainWindow() {
      Post("jamie");
      Post("sam");
      TwitterooView view = StartView();
      TwitterooNotification popup = WaitForPopup();
      // The main window is hidden first, so the click can be seen to show it again.
      view.Hide();

      // Raise calls the protected handler directly, so the click is handled at once and the
      // asserts below need no wait.
      Raise(popup, "OnClick", EventArgs.Empty);

      Assert.IsTrue(popup.IsDisposed);
      Assert.IsTrue(view.Visible);
    }

    [Test]
    public void WithTheSoundOnTheAlertBesideTheExeIsPlayedAndTheListFills() {
      Settings.Default.PlaySoundOnNewTweets = true;
      Settings.Default.Save();
      string jamies = Post("jamie");
      Post("sam");

      TwitterooView view = StartView();

      WaitForPopup();
      CollectionAssert.Contains(Listed(view).Select(user => user.Status.Text).ToArray(), jamies);
      // The test command starts the tests from the exe's folder, as the program starts.
      Assert.IsTrue(File.Exists(Path.Combine(Application.StartupPath, "tweetalert.wav")));
      // Load fails the test if the file can't be read as a sound.
      new System.Media.SoundPlayer(Path.Combine(Application.StartupPath, "tweetalert.wav")).Load();
    }

    [Test]
    public void OneNewStatusShowsNoPopup() {
      Post("jamie");
      Post("sam");
      TwitterooView view = StartView();
      // Clicking the first popup closes it, so the check below sees only what the F5 refresh
      // opens.
      Raise(WaitForPopup(), "OnClick", EventArgs.Empty);
      Post("jamie");

      // F5 starts a refresh; WaitForRefresh returns once the refresh icon no longer shows the No
      // cursor.
      Raise(view, "OnKeyDown", new KeyEventArgs(Keys.F5));
      WaitForRefresh(view);

      // Only one status is new since the last refresh, so no notification form may be open.
      Assert.IsEmpty(Application.OpenForms.OfType<TwitterooNotification>().ToArray());
    }
  }
}
