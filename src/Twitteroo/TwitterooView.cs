/*
 * Main window of a status client: it fetches a timeline on one background worker and posts the
 * user's new status on another, then lists the results and shows details for the selected status.
 * RefreshStatusList is the only caller that starts the refresh worker, and ChangeStatus is the
 * only caller that starts the post worker; each first checks the settings and opens the settings
 * dialog instead if they are incomplete. A refresh stops the auto-update timer and marks the
 * refresh picture busy through its cursor. The refresh completion handler undoes both, counts
 * statuses not seen in the previous poll, may pop a notification, and rebuilds the list. Profile
 * icons loaded for selected users are kept in a small use-counted cache, and user-initiated closes
 * hide the window to the tray instead of closing it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using ObraRo.Twitteroo.Properties;

namespace ObraRo.Twitteroo {
  public class TwitterooView : TwitterooForm {
    /// <summary>
    /// Posts status text; the text goes in as the worker argument and the result is the User
    /// returned by ChangeStatus.
    /// </summary>
    private BackgroundWorker _updateStatusBackgroundWorker;
    private BackgroundWorker _refreshBackgroundWorker;
    /// <summary>
    /// User behind the selected list row, or null when nothing usable is selected; the click
    /// handlers and the icon cache read it.
    /// </summary>
    private User _currentUserStatus;
    /// <summary>
    /// Hashes of status ids from the last successful refresh. It is replaced whole on each refresh,
    /// so "new" always means new relative to the poll just before.
    /// </summary>
    private ArrayList _previousStatusesHash;
    /// <summary>
    /// ProfileCacheItem entries; eviction before each add keeps the list at no more than 51 items.
    /// </summary>
    private ArrayList _previousProfileIconCache;

    private IContainer components;
    private ColumnHeader colTime;
    private PictureBox pctProcessing;
    private TextBox txtStatus;
    private Label lblRemaining;
    private Button btnUpdate;
    private ColumnHeader colMessage;
    private Label lblName;
    private PictureBox pctLogo;
    private ColumnHeader colName;
    private ListView lstStatuses;
    private PictureBox pctBrowseTo;
    private PictureBox pctRefresh;
    private NotifyIcon notifyIcon;
    private ContextMenuStrip notifyIconMenu;
    private ToolStripMenuItem mnuSettings;
    private ToolStripMenuItem mnuAbout;
    private ToolStripMenuItem mnuExit;
    private ToolStripMenuItem mnuTwitteroo;
    private Timer tmrAutoUpdate;
    private ToolTip toolTips;
    private ToolStripMenuItem mnuRefresh;
    private RichTextBox lblStatus;
    private LinkLabel lnkShortUrl;

    /// <summary>
    /// Used to show the notification window without activating it, so keyboard focus stays where
    /// the user left it.
    /// </summary>
    [DllImport("User32.dll")]
    public static extern int ShowWindow(IntPtr hWnd, short cmdShow);

    /// <summary>
    /// Win32 show-command values; only SW_SHOWNOACTIVATE is passed in this class.
    /// </summary>
    public enum WindowFlags {
      HWND_TOPMOST = -1,
      SW_FORCEMINIMIZE = 11,
      SW_HIDE = 0,
      SW_MAX = 11,
      SW_MAXIMIZE = 3,
      SW_MINIMIZE = 6,
      SW_NORMAL = 1,
      SW_RESTORE = 9,
      SW_SHOW = 5,
      SW_SHOWDEFAULT = 10,
      SW_SHOWMAXIMIZED = 3,
      SW_SHOWMINIMIZED = 2,
      SW_SHOWMINNOACTIVE = 7,
      SW_SHOWNA = 8,
      SW_SHOWNOACTIVATE = 4,
      SW_SHOWNORMAL = 1,
      SWP_NOACTIVATE = 0x0010
    }

    /// <summary>
    /// Placeholder text, compared exactly in TextChanged and UpdateCharactersAvailable but
    /// case-insensitively in txtStatus_Enter.
    /// </summary>
    private readonly string WHAT_ARE_YOU_DOING = "What are you doing?";
    private readonly int MAX_CHARACTERS = 140;

    /// <summary>
    /// Workers are wired before Load can start them, and MinimumSize is set to the designer size so
    /// the window cannot shrink below its initial layout.
    /// </summary>
    public TwitterooView() {
      InitializeComponent();
      InitializeBackgroundWorkers();

      txtStatus.MaxLength = MAX_CHARACTERS;
      MinimumSize = Size;

      _previousStatusesHash = new ArrayList();
      _previousProfileIconCache = new ArrayList();

      // Feeds the profile icon cache whenever an asynchronous icon load finishes.
      pctLogo.LoadCompleted += new AsyncCompletedEventHandler(pctLogo_LoadCompleted);
    }

    /// <summary>
    /// Both branches end in RefreshStatusList, which validates again, so settings still incomplete
    /// after the dialog lead back to the settings dialog rather than a fetch.
    /// </summary>
    private void TwitterooView_Load(object sender, EventArgs e) {
      if (ValidateSettings()) {
        UpdateSettings();
        RefreshStatusList();
      } else {
        EditSettings();
        RefreshStatusList();
      }
    }

    /// <summary>
    /// Post is enabled only for non-blank text that is not the exact placeholder.
    /// </summary>
    private void txtStatus_TextChanged(object sender, EventArgs e) {
      UpdateCharactersAvailable();

      btnUpdate.Enabled = !txtStatus.Text.Trim().Equals(WHAT_ARE_YOU_DOING)
        && txtStatus.Text.Trim().Length > 0;
    }

    /// <summary>
    /// Clears the gray placeholder on focus so the user starts from an empty black box.
    /// </summary>
    private void txtStatus_Enter(object sender, EventArgs e) {
      if (txtStatus.Text.Trim().ToLower().Equals(WHAT_ARE_YOU_DOING.ToLower())) {
        txtStatus.Text = string.Empty;
        txtStatus.ForeColor = Color.Black;
      }
    }

    /// <summary>
    /// Restores the gray placeholder when the box is left blank or whitespace only.
    /// </summary>
    private void txtStatus_Leave(object sender, EventArgs e) {
      if (txtStatus.Text.Trim().Equals(string.Empty)) {
        txtStatus.Text = WHAT_ARE_YOU_DOING;
        txtStatus.ForeColor = Color.Gray;
      }
    }

    private void btnUpdate_Click(object sender, EventArgs e) {
      ChangeStatus();
    }

    private void lstStatuses_SizeChanged(object sender, EventArgs e) {
      // Message column takes the width left over, minus 20 pixels; e.g. 448 − 100 − 100 − 20 =
      // 228.
      colMessage.Width = lstStatuses.Width - colName.Width - colTime.Width - 20;
    }

    private void updateStatusBackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
    }

    /// <summary>
    /// On success the box is reset to the placeholder; on error the typed text is kept for a retry.
    /// The controls are re-enabled in every case.
    /// </summary>
    private void updateStatusBackgroundWorker_RunWorkerCompleted(object sender,
        RunWorkerCompletedEventArgs e) {
      if (e.Error == null && !e.Cancelled) {
        txtStatus.Text = WHAT_ARE_YOU_DOING;
        txtStatus.ForeColor = Color.Gray;
      }

      btnUpdate.Enabled = true;
      txtStatus.Enabled = true;
      toolTips.SetToolTip(pctRefresh, "Refresh");
      pctProcessing.Visible = false;
    }

    /// <summary>
    /// Runs off the UI thread; any exception from the post is reported to the completion handler as
    /// e.Error.
    /// </summary>
    private void updateStatusBackgroundWorker_DoWork(object sender,
        DoWorkEventArgs e) {
      BackgroundWorker worker = sender as BackgroundWorker;

      e.Result = UpdateTwitterStatus(worker, e);
    }

    private void refreshBackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
    }

    /// <summary>
    /// Runs on the UI thread after a fetch. A null or non-Users result skips the list update but
    /// still restores the refresh controls below.
    /// </summary>
    private void refreshBackgroundWorker_RunWorkerCompleted(object sender,
        RunWorkerCompletedEventArgs e) {
      if (e.Error == null && !e.Cancelled) {
        Users statusResults = e.Result as Users;

        if (statusResults != null) {
          try {
            // Show notification
            TwitterooNotification notification = new TwitterooNotification();

            // Collects every hash in this batch and becomes the baseline for the next refresh.
            ArrayList hashList = new ArrayList();
            ArrayList users = new ArrayList();
            int newStatusCount = 0;
            foreach (User user in statusResults) {
              string userStatusHash = User.Hash(user.Status.Id);

              // A status is new if its hash was in neither the previous poll nor earlier in this
              // batch; each author's name is added to the notification text only once. E.g.
              // previous {a,b} and batch {a,c,d} with c and d from one user gives count 2 and one
              // name.
              if (!_previousStatusesHash.Contains(userStatusHash)
                  && !hashList.Contains(userStatusHash)) {
                if (!users.Contains(user.Name)) {
                  notification.Names += string.Format("{0}, ", user.Name);
                  users.Add(user.Name);
                }
                newStatusCount++;
              }
              hashList.Add(userStatusHash);
            }

            _previousStatusesHash = hashList;

            // Strip off trailing comma
            if (notification.Names.Length > 2) {
              notification.Names = notification.Names.Substring(0,
                notification.Names.Length - 2);
            }

            notification.NumberNew = newStatusCount;

            // Only two or more new statuses raise a notification; with zero or one, the unused
            // window is disposed.
            if (newStatusCount > 1) {
              ShowWindow(notification.Handle, (short)WindowFlags.SW_SHOWNOACTIVATE);
              notification.ParentForm = this;
              notification.ShowNotification();

              // Play sound
              if (Settings.Default.PlaySoundOnNewTweets)
                Sound.Play(System.IO.Path.Combine(Application.StartupPath, "tweetalert.wav"));
            } else {
              notification.Dispose();
            }

            // Update list with all the statuses
            RefreshStatuses(statusResults);

          } catch (Exception) {
          }
        }
      }

      // Must run after every completion, including failures: RefreshStatusList refuses to start
      // while this cursor is Cursors.No, and the timer stays stopped until it is restarted here.
      pctRefresh.Image = ObraRo.Twitteroo.Properties.Resources.Refresh;
      pctRefresh.Cursor = Cursors.Hand;
      toolTips.SetToolTip(pctRefresh, "Refresh");

      // Start the auto refresh timer
      tmrAutoUpdate.Start();
    }

    /// <summary>
    /// GetTwitterUpdates returns null on any failure, which the completion handler treats as no
    /// results.
    /// </summary>
    private void refreshBackgroundWorker_DoWork(object sender,
        DoWorkEventArgs e) {
      BackgroundWorker worker = sender as BackgroundWorker;

      e.Result = GetTwitterUpdates(worker, e);
    }

    /// <summary>
    /// Opens the selected user's Url through OpenWebLink, which ignores unparsable and non-HTTP
    /// addresses.
    /// </summary>
    private void pctBrowseTo_Click(object sender, EventArgs e) {
      try {
        if (_currentUserStatus == null)
          return;

        OpenWebLink(_currentUserStatus.Url);
      } catch (Exception) {
      }
    }

    private void pctLogo_Click(object sender, EventArgs e) {
      try {
        if (_currentUserStatus == null)
          return;

        System.Diagnostics.Process.Start(string.Format("http://twitter.com/{0}", _currentUserStatus.ScreenName));
      } catch (Exception) {
      }
    }

    private void pctRefresh_Click(object sender, EventArgs e) {
      RefreshStatusList();
    }

    private void mnuExit_Click(object sender, EventArgs e) {
      // Hides the tray icon before exiting so it does not stay behind in the notification area.
      notifyIcon.Visible = false;
      Application.Exit();
    }

    private void mnuAbout_Click(object sender, EventArgs e) {
      using (TwitterooAbout about = new TwitterooAbout()) {
        about.ShowDialog(this);
      }
    }

    private void mnuSettings_Click(object sender, EventArgs e) {
      EditSettings();
    }

    /// <summary>
    /// Adds a freshly loaded icon to the cache. Selection changes cancel any pending load and
    /// cancelled loads return early, so the stored id belongs to the user selected when the load
    /// finished.
    /// </summary>
    private void pctLogo_LoadCompleted(object sender, AsyncCompletedEventArgs e) {
      if (e.Error != null || e.Cancelled)
        return;

      // At 51 entries it evicts the item with the lowest Count; the strict comparison keeps the
      // earliest of any tied entries.
      if (_previousProfileIconCache.Count > 50) {
        ProfileCacheItem removeItem = _previousProfileIconCache[0] as ProfileCacheItem;

        foreach (ProfileCacheItem temp in _previousProfileIconCache) {
          if (temp.Count < removeItem.Count) {
            removeItem = temp;
          }
        }

        _previousProfileIconCache.Remove(removeItem);
      }

      ProfileCacheItem newCacheItem = new ProfileCacheItem();

      newCacheItem.Count = 1;
      newCacheItem.UserId = _currentUserStatus.Id;
      newCacheItem.Image = pctLogo.Image;

      _previousProfileIconCache.Add(newCacheItem);
    }

    /// <summary>
    /// Count starts at 1 and goes up on each cache hit, so it measures how often an icon is reused.
    /// </summary>
    private class ProfileCacheItem {
      private int _count;
      public int Count {
        get { return _count; }
        set { _count = value; }
      }
      private string _userId = string.Empty;
      public string UserId {
        get { return _userId; }
        set { _userId = value; }
      }
      private Image _image;
      public Image Image {
        get { return _image; }
        set { _image = value; }
      }
    }

    /// <summary>
    /// A row without a User tag, such as the "Loading..." row, sets the current user to null and
    /// leaves the details panel as it was.
    /// </summary>
    private void lstStatuses_SelectedIndexChanged(object sender, EventArgs e) {
      try {
        if (lstStatuses.SelectedItems.Count > 0) {
          pctLogo.CancelAsync();

          User userStatus = lstStatuses.SelectedItems[0].Tag as User;
          _currentUserStatus = userStatus;

          if (userStatus != null) {
            toolTips.SetToolTip(pctBrowseTo, string.Format("Visit {0}", _currentUserStatus.Url));

            // On a cache miss it shows the loader image until the asynchronous load completes or
            // fails.
            if (!FindProfileIconInCache(userStatus.Id)) {
              pctLogo.Image = ObraRo.Twitteroo.Properties.Resources.Loader;
              pctLogo.LoadAsync(_currentUserStatus.ProfileImageUrl);
            }

            toolTips.SetToolTip(pctLogo, string.Format("Visit {0}'s Twitter page", _currentUserStatus.Name));
            lblName.Text = _currentUserStatus.Name;
            lblStatus.ResetText();
            lblStatus.Text = _currentUserStatus.Status.Text;
          }
        } else {
          _currentUserStatus = null;

          toolTips.SetToolTip(pctBrowseTo, "No status selected");
        }
      } catch (Exception) {
      }
    }

    /// <summary>
    /// These three close reasons are cancelled and the window is hidden to the tray; any other
    /// close reason closes the form normally.
    /// </summary>
    private void TwitterooView_FormClosing(object sender, FormClosingEventArgs e) {
      switch (e.CloseReason) {
        case CloseReason.MdiFormClosing:
        case CloseReason.UserClosing:
        case CloseReason.FormOwnerClosing:
          e.Cancel = true;
          WindowState = FormWindowState.Minimized;
          Hide();
          break;
      }
    }

    /// <summary>
    /// Show must come before resetting WindowState, because closing left the window hidden and
    /// minimized.
    /// </summary>
    private void mnuTwitteroo_Click(object sender, EventArgs e) {
      Show();
      WindowState = FormWindowState.Normal;
      Activate();
    }

    /// <summary>
    /// Checks settings first, so a timer tick never opens the settings dialog on its own.
    /// </summary>
    private void tmrAutoUpdate_Tick(object sender, EventArgs e) {
      if (ValidateSettings()) {
        RefreshStatusList();
      }
    }

    private void notifyIcon_DoubleClick(object sender, EventArgs e) {
      Show();
      WindowState = FormWindowState.Normal;
      Activate();
    }

    private void mnuRefresh_Click(object sender, EventArgs e) {
      RefreshStatusList();
    }

    /// <summary>
    /// Ctrl+Enter posts the status and suppresses the key press so no newline is inserted.
    /// </summary>
    private void txtStatus_KeyDown(object sender, KeyEventArgs e) {
      if (e.Control && (e.KeyCode.Equals(Keys.A))) {
        txtStatus.SelectAll();
      } else if (e.Control && e.KeyCode == Keys.Return) {
        e.SuppressKeyPress = true;
        ChangeStatus();
      } else if (e.KeyCode == Keys.F5) {
        RefreshStatusList();
      }
    }

    private void lblStatus_LinkClicked(object sender, LinkClickedEventArgs e) {
      try {
        OpenWebLink(e.LinkText);
      } catch (Exception) {
      }
    }

    private static void OpenWebLink(string url) {
      if (url == null)
        return;

      Uri uri;
      if (!Uri.TryCreate(url, UriKind.Absolute, out uri)
          && !Uri.TryCreate("http://" + url, UriKind.Absolute, out uri))
        return;

      if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
        System.Diagnostics.Process.Start(uri.AbsoluteUri);
    }

    /// <summary>
    /// Shared F5 handler, hooked to the form, the list, the button and the status box.
    /// </summary>
    private void TwitterooView_KeyDown(object sender, KeyEventArgs e) {
      if (e.KeyCode == Keys.F5)
        RefreshStatusList();
    }

    /// <summary>
    /// Inserts the short URL at the caret. Setting Text resets the caret, so it is moved back to
    /// just after the insertion; e.g. caret 5 and a 20-character URL give 25.
    /// </summary>
    private void lnkShortUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
      using (TwitterooRurl rurl = new TwitterooRurl()) {
        rurl.ShowDialog(this);

        if (rurl.Rurl.Length > 0) {
          int startingPosition = txtStatus.SelectionStart;

          ActiveControl = txtStatus;

          txtStatus.Focus();
          txtStatus.Text = txtStatus.Text.Insert(txtStatus.SelectionStart, rurl.Rurl);
          txtStatus.SelectionStart = startingPosition + rurl.Rurl.Length;
        }
      }
    }

    private void lstStatuses_DoubleClick(object sender, EventArgs e) {
      if (_currentUserStatus == null)
        return;

      ActiveControl = txtStatus;

      txtStatus.Text = string.Format("@{0} ", _currentUserStatus.ScreenName);
      txtStatus.Focus();
      txtStatus.SelectionStart = txtStatus.Text.Length;
      txtStatus.ForeColor = Color.Black;
    }

    /// <summary>
    /// On the first matching id it shows the cached image and bumps its use count; on a miss it
    /// returns false and leaves pctLogo unchanged.
    /// </summary>
    private bool FindProfileIconInCache(string userId) {
      bool found = false;

      foreach (ProfileCacheItem temp in _previousProfileIconCache) {
        if (temp.UserId.Equals(userId)) {
          temp.Count++;
          found = true;

          pctLogo.Image = temp.Image;
          break;
        }
      }

      return found;
    }

    /// <summary>
    /// The Cursors.No check blocks overlapping refreshes while the worker is busy. The timer is
    /// stopped during the fetch and restarted by the completion handler.
    /// </summary>
    private void RefreshStatusList() {
      if (!ValidateSettings()) {
        EditSettings();
      } else {
        if (pctRefresh.Cursor.Equals(Cursors.No))
          return;

        pctRefresh.Image = ObraRo.Twitteroo.Properties.Resources.RefreshAnimated;
        pctRefresh.Cursor = Cursors.No;
        toolTips.SetToolTip(pctRefresh, "Refreshing...");

        tmrAutoUpdate.Stop();

        // A placeholder row is added only when the list is empty; RefreshStatuses clears it later.
        if (lstStatuses.Items.Count < 1) {
          lstStatuses.Items.Add("Loading...");
        }

        _refreshBackgroundWorker.RunWorkerAsync();
      }
    }

    /// <summary>
    /// The settings are reapplied whatever result the dialog returns.
    /// </summary>
    private void EditSettings() {
      using (TwitterooSettings settings = new TwitterooSettings()) {
        settings.ShowDialog(this);

        UpdateSettings();
      }
    }

    /// <summary>
    /// The placeholder counts as empty, so "hello" shows 135 and the placeholder shows 140.
    /// </summary>
    private void UpdateCharactersAvailable() {
      if (txtStatus.Text.Equals(WHAT_ARE_YOU_DOING))
        lblRemaining.Text = string.Format("Characters Remaining: {0}", MAX_CHARACTERS);
      else
        lblRemaining.Text = string.Format("Characters Remaining: {0}", MAX_CHARACTERS - txtStatus.Text.Length);
    }

    private void InitializeBackgroundWorkers() {
      _updateStatusBackgroundWorker = new BackgroundWorker();
      _updateStatusBackgroundWorker.DoWork
        += new DoWorkEventHandler(updateStatusBackgroundWorker_DoWork);
      _updateStatusBackgroundWorker.RunWorkerCompleted
        += new RunWorkerCompletedEventHandler(updateStatusBackgroundWorker_RunWorkerCompleted);
      _updateStatusBackgroundWorker.ProgressChanged
        += new ProgressChangedEventHandler(updateStatusBackgroundWorker_ProgressChanged);

      _refreshBackgroundWorker = new BackgroundWorker();
      _refreshBackgroundWorker.DoWork
        += new DoWorkEventHandler(refreshBackgroundWorker_DoWork);
      _refreshBackgroundWorker.RunWorkerCompleted
        += new RunWorkerCompletedEventHandler(refreshBackgroundWorker_RunWorkerCompleted);
      _refreshBackgroundWorker.ProgressChanged
        += new ProgressChangedEventHandler(refreshBackgroundWorker_ProgressChanged);
    }

    /// <summary>
    /// Reload picks up values saved by the settings dialog, and the timer is restarted so the new
    /// interval takes effect.
    /// </summary>
    private void UpdateSettings() {
      Settings.Default.Reload();

      // Update auto update timer frequency
      tmrAutoUpdate.Stop();
      tmrAutoUpdate.Interval = Settings.Default.UpdateFrequency;
      tmrAutoUpdate.Start();

      // Update transparency levels
      Opacity = Settings.Default.MainTransparency;

      // Update layout for current font
      UpdateLayoutForCurrentFont();
    }

    /// <summary>
    /// Valid means a non-blank username and password and an update interval of at least 60000 ms.
    /// </summary>
    private bool ValidateSettings() {
      Settings.Default.Reload();

      return Settings.Default.TwitterUsername.Trim().Length > 0
        && Settings.Default.TwitterPassword.Trim().Length > 0
        && Settings.Default.UpdateFrequency > 59999;
    }

    /// <summary>
    /// The stored credentials are decrypted on every call. The friends timeline is used unless
    /// ShowFriendsTimeline is off, in which case the public timeline is used.
    /// </summary>
    private Users GetTwitterUpdates(BackgroundWorker worker, DoWorkEventArgs e) {
      Users users = null;

      if (worker.CancellationPending) {
        e.Cancel = true;
      } else {
        try {
          TwitterooCore twitterooCore = new TwitterooCore(Security.Decrypt(Settings.Default.TwitterUsername, string.Empty),
                                                          Security.Decrypt(Settings.Default.TwitterPassword, string.Empty));

          Timeline timeline = Timeline.Friends;
          if (!Settings.Default.ShowFriendsTimeline)
            timeline = Timeline.Public;

          users = twitterooCore.GetTimeline(timeline);
        } catch (Exception) {
          return null;
        }
      }

      return users;
    }

    /// <summary>
    /// Has no try block, so a failed post reaches the completion handler as e.Error and the typed
    /// text is kept.
    /// </summary>
    private User UpdateTwitterStatus(BackgroundWorker worker, DoWorkEventArgs e) {
      TwitterooCore twitterooCore = new TwitterooCore(Security.Decrypt(Settings.Default.TwitterUsername, string.Empty),
                                                      Security.Decrypt(Settings.Default.TwitterPassword, string.Empty));

      return twitterooCore.ChangeStatus((string)e.Argument);
    }

    /// <summary>
    /// Each row holds the screen name, status text and relative time, with the User in Tag for the
    /// selection handler; row background colors alternate.
    /// </summary>
    private void RefreshStatuses(Users users) {
      bool altRow = false;

      lstStatuses.Items.Clear();

      foreach (User user in users) {
        ListViewItem lvi = new ListViewItem(user.ScreenName);

        lvi.SubItems.Add(user.Status.Text);
        lvi.SubItems.Add(user.Status.RelativeCreatedAt);
        lvi.Tag = user;

        if (altRow) {
          lvi.BackColor = Color.FromArgb(255, 239, 247, 247);
          lvi.ForeColor = Color.FromArgb(255, 102, 102, 102);
        } else {
          lvi.BackColor = Color.FromArgb(255, 225, 240, 240);
          lvi.ForeColor = Color.FromArgb(255, 102, 102, 102);
        }

        lstStatuses.Items.Add(lvi);

        altRow = !altRow;
      }

      // Selecting the first row fires SelectedIndexChanged, which fills the details panel.
      if (lstStatuses.Items.Count > 0) {
        lstStatuses.SelectedIndices.Add(0);
      }
    }

    /// <summary>
    /// Sizes the name label to one text line and the status label to three, then moves the list
    /// down and shortens it by the total growth so its bottom stays put. E.g. a height of 18
    /// against labels of 14 and 42 moves lblStatus down 4 and the list down 16, making the list 16
    /// shorter.
    /// </summary>
    private void UpdateLayoutForCurrentFont() {
      Font newFont = new Font(Font.FontFamily, Settings.Default.FontSize);

      int fontHeight = System.Windows.Forms.TextRenderer.MeasureText("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz1234567890",
                                                                     newFont).Height;

      int spacing = 1;
      int spacingForStatusLabel = 3;

      int newRealEstate = fontHeight * spacing;
      int oldRealEstate = lblName.Height;

      int newRealEstateForStatusLabel = fontHeight * spacingForStatusLabel;
      int oldRealEstateForStatusLabel = lblStatus.Height;

      // Username label
      lblName.Height = newRealEstate;
      lblName.Font = new Font(newFont, FontStyle.Bold);

      // Status label
      lblStatus.Height = newRealEstateForStatusLabel;
      lblStatus.Top += newRealEstate - oldRealEstate;
      lblStatus.Font = newFont;

      // Statuses listview
      lstStatuses.Top += newRealEstate - oldRealEstate + (newRealEstateForStatusLabel - oldRealEstateForStatusLabel);
      lstStatuses.Height -= newRealEstate - oldRealEstate + (newRealEstateForStatusLabel - oldRealEstateForStatusLabel);
      lstStatuses.Font = newFont;

      // Txtbox
      txtStatus.Font = newFont;
    }

    /// <summary>
    /// The text is read on the UI thread and passed as the worker argument; the inputs stay
    /// disabled until the completion handler runs.
    /// </summary>
    private void ChangeStatus() {
      if (!ValidateSettings())
        EditSettings();
      else {
        btnUpdate.Enabled = false;
        txtStatus.Enabled = false;
        pctProcessing.Visible = true;

        _updateStatusBackgroundWorker.RunWorkerAsync(txtStatus.Text);
      }
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      // components owns the tray icon, its menu, the timer and the tooltips.
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The timer is created stopped with a 60000 ms default; UpdateSettings sets the real interval
    /// and starts it.
    /// </summary>
    private void InitializeComponent() {
      components = new Container();
      ComponentResourceManager resources = new ComponentResourceManager(typeof(TwitterooView));
      colTime = new ColumnHeader();
      pctProcessing = new PictureBox();
      txtStatus = new TextBox();
      lblRemaining = new Label();
      btnUpdate = new Button();
      colMessage = new ColumnHeader();
      lblName = new Label();
      pctLogo = new PictureBox();
      colName = new ColumnHeader();
      lstStatuses = new ListView();
      pctBrowseTo = new PictureBox();
      pctRefresh = new PictureBox();
      notifyIcon = new NotifyIcon(components);
      notifyIconMenu = new ContextMenuStrip(components);
      mnuTwitteroo = new ToolStripMenuItem();
      mnuRefresh = new ToolStripMenuItem();
      mnuSettings = new ToolStripMenuItem();
      mnuAbout = new ToolStripMenuItem();
      mnuExit = new ToolStripMenuItem();
      tmrAutoUpdate = new Timer(components);
      toolTips = new ToolTip(components);
      lblStatus = new RichTextBox();
      lnkShortUrl = new LinkLabel();
      ((ISupportInitialize)pctProcessing).BeginInit();
      ((ISupportInitialize)pctLogo).BeginInit();
      ((ISupportInitialize)pctBrowseTo).BeginInit();
      ((ISupportInitialize)pctRefresh).BeginInit();
      notifyIconMenu.SuspendLayout();
      SuspendLayout();
      // 
      // colTime
      // 
      colTime.Text = "Time";
      colTime.Width = 100;
      // 
      // pctProcessing
      // 
      pctProcessing.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      pctProcessing.Image = ObraRo.Twitteroo.Properties.Resources.processing;
      pctProcessing.Location = new Point(398, 245);
      pctProcessing.Name = "pctProcessing";
      pctProcessing.Size = new Size(16, 16);
      pctProcessing.TabIndex = 18;
      pctProcessing.TabStop = false;
      toolTips.SetToolTip(pctProcessing, "Updating your status...");
      pctProcessing.Visible = false;
      // 
      // txtStatus
      // 
      txtStatus.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      txtStatus.BorderStyle = BorderStyle.None;
      txtStatus.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      txtStatus.ForeColor = Color.Gray;
      txtStatus.Location = new Point(12, 245);
      txtStatus.MaxLength = 140;
      txtStatus.Multiline = true;
      txtStatus.Name = "txtStatus";
      txtStatus.Size = new Size(380, 44);
      txtStatus.TabIndex = 3;
      txtStatus.Text = "What are you doing?";
      txtStatus.Enter += new EventHandler(txtStatus_Enter);
      txtStatus.Leave += new EventHandler(txtStatus_Leave);
      txtStatus.TextChanged += new EventHandler(txtStatus_TextChanged);
      txtStatus.KeyDown += new KeyEventHandler(txtStatus_KeyDown);
      // 
      // lblRemaining
      // 
      lblRemaining.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      lblRemaining.Font = new Font("Tahoma", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      lblRemaining.ForeColor = Color.FromArgb(51, 51, 51);
      lblRemaining.Location = new Point(251, 232);
      lblRemaining.Name = "lblRemaining";
      lblRemaining.Size = new Size(141, 22);
      lblRemaining.TabIndex = 5;
      lblRemaining.Text = "Characters Remaining: 140";
      lblRemaining.TextAlign = ContentAlignment.TopRight;
      // 
      // btnUpdate
      // 
      btnUpdate.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      btnUpdate.BackColor = Color.FromArgb(128, 166, 166);
      btnUpdate.Enabled = false;
      btnUpdate.FlatAppearance.BorderColor = Color.FromArgb(102, 127, 127);
      btnUpdate.FlatAppearance.MouseDownBackColor = Color.FromArgb(133, 174, 174);
      btnUpdate.FlatAppearance.MouseOverBackColor = Color.FromArgb(133, 174, 174);
      btnUpdate.FlatStyle = FlatStyle.Flat;
      btnUpdate.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      btnUpdate.ForeColor = Color.White;
      btnUpdate.Location = new Point(398, 266);
      btnUpdate.Name = "btnUpdate";
      btnUpdate.Size = new Size(62, 23);
      btnUpdate.TabIndex = 4;
      btnUpdate.Text = "Update";
      btnUpdate.UseVisualStyleBackColor = false;
      btnUpdate.Click += new EventHandler(btnUpdate_Click);
      btnUpdate.KeyDown += new KeyEventHandler(TwitterooView_KeyDown);
      // 
      // colMessage
      // 
      colMessage.Text = "Message";
      colMessage.Width = 178;
      // 
      // lblName
      // 
      lblName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      lblName.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
      lblName.ForeColor = Color.FromArgb(51, 51, 51);
      lblName.Location = new Point(66, 29);
      lblName.Name = "lblName";
      lblName.Size = new Size(364, 14);
      lblName.TabIndex = 0;
      lblName.Text = "Steve Jobs";
      // 
      // pctLogo
      // 
      pctLogo.BackColor = Color.FromArgb(214, 214, 206);
      pctLogo.BorderStyle = BorderStyle.FixedSingle;
      pctLogo.Cursor = Cursors.Hand;
      pctLogo.ErrorImage = ObraRo.Twitteroo.Properties.Resources.TwitterooLogo48x48;
      pctLogo.Image = ObraRo.Twitteroo.Properties.Resources.TwitterooLogo48x48;
      pctLogo.Location = new Point(12, 31);
      pctLogo.Name = "pctLogo";
      pctLogo.Size = new Size(50, 50);
      pctLogo.TabIndex = 11;
      pctLogo.TabStop = false;
      pctLogo.Click += new EventHandler(pctLogo_Click);
      // 
      // colName
      // 
      colName.Text = "Name";
      colName.Width = 100;
      // 
      // lstStatuses
      // 
      lstStatuses.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      lstStatuses.BorderStyle = BorderStyle.None;
      lstStatuses.Columns.AddRange(new ColumnHeader[] {
        colName,
        colMessage,
        colTime});
      lstStatuses.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      lstStatuses.FullRowSelect = true;
      lstStatuses.HeaderStyle = ColumnHeaderStyle.None;
      lstStatuses.Location = new Point(12, 93);
      lstStatuses.MultiSelect = false;
      lstStatuses.Name = "lstStatuses";
      lstStatuses.Size = new Size(448, 135);
      lstStatuses.TabIndex = 2;
      lstStatuses.UseCompatibleStateImageBehavior = false;
      lstStatuses.View = View.Details;
      lstStatuses.DoubleClick += new EventHandler(lstStatuses_DoubleClick);
      lstStatuses.SelectedIndexChanged += new EventHandler(lstStatuses_SelectedIndexChanged);
      lstStatuses.SizeChanged += new EventHandler(lstStatuses_SizeChanged);
      lstStatuses.KeyDown += new KeyEventHandler(TwitterooView_KeyDown);
      // 
      // pctBrowseTo
      // 
      pctBrowseTo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      pctBrowseTo.Cursor = Cursors.Hand;
      pctBrowseTo.Image = ObraRo.Twitteroo.Properties.Resources.BrowseTo;
      pctBrowseTo.Location = new Point(435, 35);
      pctBrowseTo.Name = "pctBrowseTo";
      pctBrowseTo.Size = new Size(25, 18);
      pctBrowseTo.TabIndex = 19;
      pctBrowseTo.TabStop = false;
      pctBrowseTo.Click += new EventHandler(pctBrowseTo_Click);
      // 
      // pctRefresh
      // 
      pctRefresh.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      pctRefresh.Cursor = Cursors.Hand;
      pctRefresh.Image = ObraRo.Twitteroo.Properties.Resources.Refresh;
      pctRefresh.Location = new Point(444, 67);
      pctRefresh.Name = "pctRefresh";
      pctRefresh.Size = new Size(16, 16);
      pctRefresh.TabIndex = 20;
      pctRefresh.TabStop = false;
      toolTips.SetToolTip(pctRefresh, "Refresh");
      pctRefresh.Click += new EventHandler(pctRefresh_Click);
      // 
      // notifyIcon
      // 
      notifyIcon.ContextMenuStrip = notifyIconMenu;
      notifyIcon.Icon = ((Icon)(resources.GetObject("notifyIcon.Icon")));
      notifyIcon.Text = "Twitteroo";
      notifyIcon.Visible = true;
      notifyIcon.DoubleClick += new EventHandler(notifyIcon_DoubleClick);
      // 
      // notifyIconMenu
      // 
      notifyIconMenu.Items.AddRange(new ToolStripItem[] {
        mnuTwitteroo,
        mnuRefresh,
        mnuSettings,
        mnuAbout,
        mnuExit});
      notifyIconMenu.Name = "notifyIconMenu";
      notifyIconMenu.Size = new Size(165, 114);
      // 
      // mnuTwitteroo
      // 
      mnuTwitteroo.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
      mnuTwitteroo.Image = ObraRo.Twitteroo.Properties.Resources.TwitterooLogo16x16;
      mnuTwitteroo.Name = "mnuTwitteroo";
      mnuTwitteroo.Size = new Size(164, 22);
      mnuTwitteroo.Text = "&Twitteroo";
      mnuTwitteroo.Click += new EventHandler(mnuTwitteroo_Click);
      // 
      // mnuRefresh
      // 
      mnuRefresh.Name = "mnuRefresh";
      mnuRefresh.Size = new Size(164, 22);
      mnuRefresh.Text = "&Refresh";
      mnuRefresh.Click += new EventHandler(mnuRefresh_Click);
      // 
      // mnuSettings
      // 
      mnuSettings.Name = "mnuSettings";
      mnuSettings.Size = new Size(164, 22);
      mnuSettings.Text = "&Settings...";
      mnuSettings.Click += new EventHandler(mnuSettings_Click);
      // 
      // mnuAbout
      // 
      mnuAbout.Name = "mnuAbout";
      mnuAbout.Size = new Size(164, 22);
      mnuAbout.Text = "&About Twitteroo...";
      mnuAbout.Click += new EventHandler(mnuAbout_Click);
      // 
      // mnuExit
      // 
      mnuExit.Name = "mnuExit";
      mnuExit.Size = new Size(164, 22);
      mnuExit.Text = "E&xit";
      mnuExit.Click += new EventHandler(mnuExit_Click);
      // 
      // tmrAutoUpdate
      // 
      tmrAutoUpdate.Interval = 60000;
      tmrAutoUpdate.Tick += new EventHandler(tmrAutoUpdate_Tick);
      // 
      // lblStatus
      // 
      lblStatus.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      lblStatus.BackColor = Color.FromArgb(149, 205, 196);
      lblStatus.BorderStyle = BorderStyle.None;
      lblStatus.Cursor = Cursors.Default;
      lblStatus.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      lblStatus.Location = new Point(68, 46);
      lblStatus.MaxLength = 500;
      lblStatus.Name = "lblStatus";
      lblStatus.ReadOnly = true;
      lblStatus.ScrollBars = RichTextBoxScrollBars.None;
      lblStatus.Size = new Size(362, 42);
      lblStatus.TabIndex = 1;
      lblStatus.Text = "It's better to be a pirate than to join the Navy.";
      lblStatus.LinkClicked += new LinkClickedEventHandler(lblStatus_LinkClicked);
      lblStatus.KeyDown += new KeyEventHandler(TwitterooView_KeyDown);
      // 
      // lnkShortUrl
      // 
      lnkShortUrl.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      lnkShortUrl.AutoSize = true;
      lnkShortUrl.Font = new Font("Tahoma", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      lnkShortUrl.LinkColor = Color.FromArgb(51, 102, 153);
      lnkShortUrl.Location = new Point(12, 230);
      lnkShortUrl.Name = "lnkShortUrl";
      lnkShortUrl.Size = new Size(74, 11);
      lnkShortUrl.TabIndex = 21;
      lnkShortUrl.TabStop = true;
      lnkShortUrl.Text = "Insert Short URL";
      lnkShortUrl.LinkClicked += new LinkLabelLinkClickedEventHandler(lnkShortUrl_LinkClicked);
      // 
      // TwitterooView
      // 
      AutoScaleDimensions = new SizeF(6F, 13F);
      ClientSize = new Size(472, 301);
      Controls.Add(lnkShortUrl);
      Controls.Add(lblStatus);
      Controls.Add(pctBrowseTo);
      Controls.Add(pctRefresh);
      Controls.Add(pctProcessing);
      Controls.Add(txtStatus);
      Controls.Add(lblRemaining);
      Controls.Add(btnUpdate);
      Controls.Add(lblName);
      Controls.Add(pctLogo);
      Controls.Add(lstStatuses);
      Icon = ((Icon)(resources.GetObject("$this.Icon")));
      Name = "TwitterooView";
      ShowIcon = true;
      StartPosition = FormStartPosition.CenterScreen;
      FormClosing += new FormClosingEventHandler(TwitterooView_FormClosing);
      KeyDown += new KeyEventHandler(TwitterooView_KeyDown);
      Load += new EventHandler(TwitterooView_Load);
      Controls.SetChildIndex(lstStatuses, 0);
      Controls.SetChildIndex(pctLogo, 0);
      Controls.SetChildIndex(lblName, 0);
      Controls.SetChildIndex(btnUpdate, 0);
      Controls.SetChildIndex(lblRemaining, 0);
      Controls.SetChildIndex(txtStatus, 0);
      Controls.SetChildIndex(pctProcessing, 0);
      Controls.SetChildIndex(pctRefresh, 0);
      Controls.SetChildIndex(pctBrowseTo, 0);
      Controls.SetChildIndex(lblStatus, 0);
      Controls.SetChildIndex(lnkShortUrl, 0);
      ((ISupportInitialize)pctProcessing).EndInit();
      ((ISupportInitialize)pctLogo).EndInit();
      ((ISupportInitialize)pctBrowseTo).EndInit();
      ((ISupportInitialize)pctRefresh).EndInit();
      notifyIconMenu.ResumeLayout(false);
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
