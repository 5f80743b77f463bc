/*
 * Tests for the main window's frame, tray icon, menu items and first start. The menu items and the
 * tray icon are private fields, reached with Field. Dialogs opened from the menu are modal, so
 * their handling is registered with OnDialog before the click. The first-start test chains two
 * OnDialog handlers, one for each time the view asks for settings.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;
using ObraRo.Twitteroo.Properties;

namespace ObraRo.Twitteroo.Tests {
  [TestFixture]
  public class TwitterooViewTests : TwitterooTest {
    [Test]
    public void StartsBorderlessWithItsHeaderAndCloseButton() {
      TwitterooView view = StartView();

      Assert.AreEqual(FormBorderStyle.None, view.FormBorderStyle);
      // Renders the form off-screen to sample two colours: the header's middle 10 pixels down, and
      // the left border 6 pixels in at half height.
      using (Bitmap shot = new Bitmap(view.Width, view.Height)) {
        view.DrawToBitmap(shot, new Rectangle(Point.Empty, view.Size));
        Assert.AreEqual(Color.FromArgb(102, 127, 127).ToArgb(), shot.GetPixel(view.Width / 2, 10).ToArgb());
        Assert.AreEqual(Color.FromArgb(149, 205, 196).ToArgb(), shot.GetPixel(6, view.Height / 2).ToArgb());
      }

      PictureBox close = Find<PictureBox>(view, "btnClose");
      // The close button sits 3 pixels in from the top edge and 3 pixels in from the right edge.
      Assert.AreEqual(new Point(view.Width - 3 - close.Width, 3), close.Location);
      // Hovering swaps in the CloseOver image and leaving restores Close; each image is compared
      // by its first pixel.
      Raise(close, "OnMouseEnter", EventArgs.Empty);
      Assert.AreEqual(Resources.CloseOver.GetPixel(0, 0), ((Bitmap)close.Image).GetPixel(0, 0));
      Raise(close, "OnMouseLeave", EventArgs.Empty);
      Assert.AreEqual(Resources.Close.GetPixel(0, 0), ((Bitmap)close.Image).GetPixel(0, 0));
    }

    [Test]
    public void ClosingHidesToTheTrayWhichBringsItBack() {
      TwitterooView view = StartView();
      PictureBox close = Find<PictureBox>(view, "btnClose");

      // Closing only hides the window; the tray icon's double-click and its menu item both show it
      // again, and the form is never disposed.
      Raise(close, "OnClick", EventArgs.Empty);
      Assert.IsFalse(view.Visible);
      Raise(Field<NotifyIcon>(view, "notifyIcon"), "OnDoubleClick", EventArgs.Empty);
      Assert.IsTrue(view.Visible);

      Raise(close, "OnClick", EventArgs.Empty);
      Field<ToolStripMenuItem>(view, "mnuTwitteroo").PerformClick();
      Assert.IsTrue(view.Visible);
      Assert.IsFalse(view.IsDisposed);
    }

    [Test]
    public void AboutShowsTheProgramsNameAndVersion() {
      TwitterooView view = StartView();
      string shown = null;
      OnDialog<TwitterooAbout>(about => {
        shown = Find<Label>(about, "lblProduct").Text + " " + Find<Label>(about, "lblVersion").Text;
        Raise(Find<PictureBox>(about, "btnClose"), "OnClick", EventArgs.Empty);
      });

      Field<ToolStripMenuItem>(view, "mnuAbout").PerformClick();

      // The product label and version label, joined by a space.
      Assert.AreEqual("Twitteroo Version 1.0.0.0", shown);
      // The About dialog's close button must remove it from the open forms.
      Assert.IsEmpty(Application.OpenForms.OfType<TwitterooAbout>().ToArray());
    }

    [Test]
    public void FirstStartAsksForTheSettingsUntilTheAccountIsComplete() {
      // Saving right after Reset stores an empty account, so showing the view asks for the
      // settings.
      Settings.Default.Reset();
      Settings.Default.Save();
      int asked = 0;
      // The first dialog gets only a username and registers the handler for a second dialog before
      // saving; because the account is still incomplete, the view asks again, and the second
      // dialog adds the password.
      OnDialog<TwitterooSettings>(first => {
        asked++;
        Find<TextBox>(first, "txtUsername").Text = "alex";
        OnDialog<TwitterooSettings>(second => {
          asked++;
          Find<TextBox>(second, "txtPassword").Text = "alex-secret";
          Find<Button>(second, "btnSave").PerformClick();
        });
        Find<Button>(first, "btnSave").PerformClick();
      });

      TwitterooView view = new TwitterooView();
      view.Show();

      // Show returns only after both modal dialogs have closed, so exactly two were handled.
      Assert.AreEqual(2, asked);
      Assert.AreEqual("alex-secret", Security.Decrypt(Settings.Default.TwitterPassword, string.Empty));
    }

    [Test]
    public void SavedSettingsTakeEffectInTheMainWindow() {
      TwitterooView view = StartView();
      OnDialog<TwitterooSettings>(settings => {
        Find<ComboBox>(settings, "ddlMainTransparency").Text = "80%";
        Find<ComboBox>(settings, "ddlFontSize").Text = "12";
        Find<ComboBox>(settings, "ddlUpdateFrequency").Text = "Every 5 minutes";
        Find<Button>(settings, "btnSave").PerformClick();
      });

      Field<ToolStripMenuItem>(view, "mnuSettings").PerformClick();

      Assert.AreEqual(0.8, view.Opacity, 0.01);
      Assert.AreEqual(12, Find<ListView>(view, "lstStatuses").Font.Size);
      // The opacity, font size and 300000 ms interval take effect as soon as the settings dialog
      // is saved.
      Assert.AreEqual(300000, Field<Timer>(view, "tmrAutoUpdate").Interval);
    }

    // Application.Exit ends every message loop after it too: the test command runs this one apart.
    [Test, Category("EndsTheProgram")]
    public void ExitEndsTheProgramAndTakesItsIconOutOfTheTray() {
      TwitterooView view = StartView();

      // Exit hides the view, closes every form and takes the tray icon out of sight.
      Field<ToolStripMenuItem>(view, "mnuExit").PerformClick();

      Assert.IsFalse(view.Visible);
      Assert.IsEmpty(Application.OpenForms);
      Assert.IsFalse(Field<NotifyIcon>(view, "notifyIcon").Visible);
    }
  }
}
