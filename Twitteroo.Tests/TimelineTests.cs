/*
 * Tests for the main window's status list and status box. Each test posts through the base class
 * and starts the view, which waits for the first refresh. It then reads the list rows or drives
 * controls through their protected handlers. A row holds the screen name as its text, the status
 * text in sub-item 1 and the relative time in sub-item 2. Later reloads are waited out with
 * WaitForRefresh, or by polling the list for a posted text.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;
using ObraRo.Twitteroo.Properties;

namespace ObraRo.Twitteroo.Tests {
  [TestFixture]
  public class TimelineTests : TwitterooTest {
    /// <summary>
    /// Texts of the listed statuses, in list order.
    /// </summary>
    private static string[] Texts(TwitterooView view) {
      return Listed(view).Select(user => user.Status.Text).ToArray();
    }

    [Test]
    public void ListsTheFriendsTimelineOrThePublicOneAsSet() {
      string jamies = Post("jamie");
      string robins = Post("robin");
      TwitterooView view = StartView();

      // Single fails if the posted text shows in no row or in more than one row.
      ListViewItem item = Find<ListView>(view, "lstStatuses").Items.Cast<ListViewItem>()
        .Single(row => row.SubItems[1].Text == jamies);
      Assert.AreEqual("jamie", item.Text);
      Assert.AreEqual("less than a minute ago", item.SubItems[2].Text);
      // The default friends timeline leaves out a post from an account the saved one doesn't
      // follow.
      CollectionAssert.DoesNotContain(Texts(view), robins);

      // With the setting off, a refresh from the menu loads the public timeline, which includes
      // that post.
      Settings.Default.ShowFriendsTimeline = false;
      Settings.Default.Save();
      Field<ToolStripMenuItem>(view, "mnuRefresh").PerformClick();
      WaitForRefresh(view);
      CollectionAssert.Contains(Texts(view), robins);
    }

    [Test]
    public void TheRefreshIconF5AndTheTimerEachReloadTheList() {
      TwitterooView view = StartView();
      // The three triggers are a click on the refresh icon, the F5 key and a tick of the
      // auto-update timer.
      Action[] refreshes = {
        () => Raise(Find<PictureBox>(view, "pctRefresh"), "OnClick", EventArgs.Empty),
        () => Raise(view, "OnKeyDown", new KeyEventArgs(Keys.F5)),
        () => Raise(Field<Timer>(view, "tmrAutoUpdate"), "OnTick", EventArgs.Empty) };

      // A fresh post before each trigger shows that this trigger alone brought it in; otherwise
      // WaitFor fails after 20 seconds.
      foreach (Action refresh in refreshes) {
        string posted = Post("sam");
        refresh();
        WaitFor(() => Texts(view).Contains(posted));
      }
    }

    [Test]
    public void SelectingShowsTheAuthorTheTextAndThePictureOnceLoaded() {
      Post("sam");
      string jamies = Post("jamie");
      TwitterooView view = StartView();
      ListView list = Find<ListView>(view, "lstStatuses");
      PictureBox picture = Find<PictureBox>(view, "pctLogo");
      ListViewItem jamie = list.Items.Cast<ListViewItem>().Single(row => row.SubItems[1].Text == jamies);
      ListViewItem sam = list.Items.Cast<ListViewItem>().First(row => row.Text == "sam");

      // Selecting a row shows the author's display name and status text, and sets a tooltip on the
      // browse icon that points to the author's address.
      jamie.Selected = true;
      Assert.AreEqual("Jamie Example", Find<Label>(view, "lblName").Text);
      Assert.AreEqual(jamies, Find<RichTextBox>(view, "lblStatus").Text);
      Assert.AreEqual("Visit http://jamie.example/", Field<ToolTip>(view, "toolTips").GetToolTip(Find<PictureBox>(view, "pctBrowseTo")));
      // The profile picture loads asynchronously; the cache field reaching one entry marks the
      // first finished load.
      WaitFor(() => Field<ArrayList>(view, "_previousProfileIconCache").Count == 1);
      Image loaded = picture.Image;
      // The loaded picture must differ from the Loader placeholder, compared by its first pixel.
      Assert.AreNotEqual(Resources.Loader.GetPixel(0, 0), ((Bitmap)loaded).GetPixel(0, 0));

      sam.Selected = true;
      // Selecting a second author loads a different picture and adds a second cache entry.
      WaitFor(() => picture.Image != loaded && Field<ArrayList>(view, "_previousProfileIconCache").Count == 2);
      jamie.Selected = true;
      // Going back to the first author reuses the very same Image instance from the cache.
      Assert.AreSame(loaded, picture.Image);
    }

    [Test]
    public void ALoadCancelledByANewSelectionCachesNoPicture() {
      Post("sam");
      Post("jamie");
      TwitterooView view = StartView();
      ListView list = Find<ListView>(view, "lstStatuses");
      PictureBox picture = Find<PictureBox>(view, "pctLogo");
      ListViewItem jamie = list.Items.Cast<ListViewItem>().First(row => row.Text == "jamie");
      ListViewItem sam = list.Items.Cast<ListViewItem>().First(row => row.Text == "sam");
      // The first load is waited out, so the cache already holds one entry before the cancelled
      // load.
      WaitFor(() => Field<ArrayList>(view, "_previousProfileIconCache").Count == 1);

      sam.Selected = true;
      Image loading = picture.Image;
      // Makes the picture box report its current load as cancelled, the second argument being
      // true.
      Raise(picture, "OnLoadCompleted", new AsyncCompletedEventArgs(null, true, null));
      WaitFor(() => picture.Image != loading);
      jamie.Selected = true;
      // Selecting the author again must not bring back the image that was showing when the load
      // was cancelled.
      sam.Selected = true;

      Assert.AreNotSame(loading, picture.Image);
    }

    [Test]
    public void PostingSendsTheStatusAndTheNextRefreshListsIt() {
      TwitterooView view = StartView();
      TextBox status = Find<TextBox>(view, "txtStatus");
      Button update = Find<Button>(view, "btnUpdate");

      // Entering the box clears the placeholder, and Update stays disabled until text is typed.
      Raise(status, "OnEnter", EventArgs.Empty);
      Assert.AreEqual(string.Empty, status.Text);
      Assert.IsFalse(update.Enabled);
      status.Text = "Posting from the status box";
      // The typed text is 27 characters long, which leaves 140 - 27 = 113.
      Assert.AreEqual("Characters Remaining: 113", Find<Label>(view, "lblRemaining").Text);
      Assert.IsTrue(update.Enabled);

      update.PerformClick();
      // The box is disabled while the post is sent; once it is enabled again, a successful post
      // has put the placeholder back.
      WaitFor(() => status.Enabled);
      Assert.AreEqual("What are you doing?", status.Text);

      status.Text = "Posting with Ctrl+Enter";
      KeyEventArgs controlEnter = new KeyEventArgs(Keys.Control | Keys.Return);
      Raise(status, "OnKeyDown", controlEnter);
      // Ctrl+Enter posts as the button does and marks the key as handled.
      Assert.IsTrue(controlEnter.Handled);
      WaitFor(() => status.Enabled);

      Raise(view, "OnKeyDown", new KeyEventArgs(Keys.F5));
      WaitForRefresh(view);
      // Both posts must be among the first two rows after a refresh, in either order.
      CollectionAssert.IsSubsetOf(new[] { "Posting with Ctrl+Enter", "Posting from the status box" }, Texts(view).Take(2).ToArray());
    }

    [Test]
    public void AFailedPostKeepsTheTypedText() {
      TwitterooView view = StartView();
      TextBox status = Find<TextBox>(view, "txtStatus");
      // The saved password is changed after the view started, so the next post is refused.
      SaveAccount("alex", "wrong");

      Raise(status, "OnEnter", EventArgs.Empty);
      status.Text = "Not to be lost";
      Find<Button>(view, "btnUpdate").PerformClick();
      WaitFor(() => status.Enabled);

      Assert.AreEqual("Not to be lost", status.Text);
    }

    [Test]
    public void LeavingTheStatusBoxEmptyPutsThePlaceholderBack() {
      TwitterooView view = StartView();
      TextBox status = Find<TextBox>(view, "txtStatus");

      Raise(status, "OnEnter", EventArgs.Empty);
      // Text that is only spaces counts as empty, so Update stays disabled.
      status.Text = "   ";
      Assert.IsFalse(Find<Button>(view, "btnUpdate").Enabled);
      Raise(status, "OnLeave", EventArgs.Empty);

      Assert.AreEqual("What are you doing?", status.Text);
      // Leaving the box empty restores both the placeholder and the full count of 140.
      Assert.AreEqual("Characters Remaining: 140", Find<Label>(view, "lblRemaining").Text);
    }

    [Test]
    public void DoubleClickingAStatusStartsAReply() {
      string jamies = Post("jamie");
      TwitterooView view = StartView();
      ListView list = Find<ListView>(view, "lstStatuses");

      list.Items.Cast<ListViewItem>().Single(row => row.SubItems[1].Text == jamies).Selected = true;
      // Double-clicking the selected row starts a reply: an at sign, the screen name and a space.
      Raise(list, "OnDoubleClick", EventArgs.Empty);

      Assert.AreEqual("@jamie ", Find<TextBox>(view, "txtStatus").Text);
    }

    [Test]
    public void AWrongPasswordListsNothing() {
      Post("jamie");
      SaveAccount("alex", "wrong");

      TwitterooView view = StartView();

      // With a refused password the first refresh lists nothing, yet the window stays shown.
      Assert.IsEmpty(Listed(view));
      Assert.IsTrue(view.Visible);
    }
  }
}
