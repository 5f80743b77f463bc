/*
 * Base class for every fixture. SetUp resets the settings, turns the sound off and saves the
 * account the tests log in with. TearDown closes and disposes all open forms, then fails the test
 * if an exception reached Application.ThreadException. The static helpers post statuses, pump
 * messages while polling and handle modal dialogs from a timer. They also reach controls, private
 * fields and protected handlers by name through reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using ObraRo.Twitteroo.Properties;

namespace ObraRo.Twitteroo.Tests {
  /// <summary>
  /// What the tests share: alex's account on the stand-in server (stubs/accounts.json),
  /// fresh settings, the message pump, and the forms' own controls and handlers.
  /// </summary>
  public abstract class TwitterooTest {
    /// <summary>
    /// Exceptions from the UI thread during one test; TearDown requires the list to be empty.
    /// </summary>
    private readonly List<Exception> _uiErrors = new List<Exception>();

    [SetUp]
    public void SaveAlexsAccount() {
      // Reset brings back the defaults, and the Save in SaveAccount writes them to storage.
      Settings.Default.Reset();
      Settings.Default.PlaySoundOnNewTweets = false;
      SaveAccount("alex", "alex-secret");
      // Subscribed in every SetUp and removed in TearDown, so handlers don't pile up from test to
      // test.
      Application.ThreadException += RecordUiError;
    }

    [TearDown]
    public void CloseForms() {
      // ToArray copies the forms first, since closing a form takes it out of OpenForms during the
      // loop.
      foreach (Form form in Application.OpenForms.Cast<Form>().ToArray()) {
        form.Close();
        form.Dispose();
      }
      Application.ThreadException -= RecordUiError;
      // Asserted after the cleanup, so the forms are closed even when a UI error fails the test.
      CollectionAssert.IsEmpty(_uiErrors);
    }

    private void RecordUiError(object sender, ThreadExceptionEventArgs e) {
      _uiErrors.Add(e.Exception);
    }

    protected static void SaveAccount(string username, string password) {
      // Encrypted with an empty second argument, the same argument the tests use to decrypt.
      Settings.Default.TwitterUsername = Security.Encrypt(username, string.Empty);
      Settings.Default.TwitterPassword = Security.Encrypt(password, string.Empty);
      Settings.Default.Save();
    }

    /// <summary>Posts a new status of the account's and returns its text.</summary>
    protected static string Post(string username) {
      // The name, "says" and the first 8 hex digits of a new Guid make each text unique, so it can
      // be picked out of a list.
      string text = string.Format("{0} says {1}", username, Guid.NewGuid().ToString("N").Substring(0, 8));
      // Each test account's password is its username followed by "-secret".
      new TwitterooCore(username, username + "-secret").ChangeStatus(text);
      return text;
    }

    protected static void WaitFor(Func<bool> condition) {
      DateTime until = DateTime.Now.AddSeconds(20);
      // Polls every 10 ms for up to 20 seconds, pumping messages so UI events and finished async
      // loads run on this thread.
      while (!condition() && DateTime.Now < until) {
        Application.DoEvents();
        Thread.Sleep(10);
      }
      // Checks once more after the deadline, so a condition met on the last pass still passes.
      Assert.IsTrue(condition(), "timed out");
    }

    /// <summary>Hands the next dialog of type T that shows to handle, from inside its modal loop.</summary>
    protected static void OnDialog<T>(Action<T> handle) where T : Form {
      // A Forms timer ticks on the UI thread, even inside a modal dialog's loop, so handle can act
      // while ShowDialog blocks the caller.
      System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
      timer.Interval = 50;
      timer.Tick += delegate {
        T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(form => form.Visible);
        if (dialog != null) {
          // Disposed before handle runs, so a later tick can't pass the same dialog twice, and
          // handle is free to register another OnDialog.
          timer.Dispose();
          handle(dialog);
        }
      };
      timer.Start();
    }

    protected static TwitterooView StartView() {
      TwitterooView view = new TwitterooView();
      view.Show();
      // Returns only after the first refresh has ended.
      WaitForRefresh(view);
      return view;
    }

    protected static void WaitForRefresh(TwitterooView view) {
      PictureBox refresh = Find<PictureBox>(view, "pctRefresh");
      // The view shows the No cursor on the refresh icon while a refresh runs.
      WaitFor(() => refresh.Cursor != Cursors.No);
    }

    protected static User[] Listed(TwitterooView view) {
      // Rows whose Tag is not a User are skipped.
      return Find<ListView>(view, "lstStatuses").Items.Cast<ListViewItem>()
        .Select(item => item.Tag as User).Where(user => user != null).ToArray();
    }

    protected static T Find<T>(Control form, string name) where T : Control {
      // Searches all nested controls; Single fails when the name matches none or several.
      return (T)form.Controls.Find(name, true).Single();
    }

    protected static T Field<T>(object target, string name) {
      return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
    }

    /// <summary>Calls a protected On... method, as a click, a key or the mouse would.</summary>
    protected static void Raise(object target, string method, EventArgs e) {
      // GetMethod is given e's runtime type, so the handler's parameter type must match it
      // exactly; for example, KeyEventArgs finds OnKeyDown(KeyEventArgs).
      target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null,
        new Type[] { e.GetType() }, null).Invoke(target, new object[] { e });
    }
  }
}
