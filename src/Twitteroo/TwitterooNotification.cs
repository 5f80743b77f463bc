/*
 * Shows a borderless, always-on-top popup with a count of new messages and a list of names.
 * ShowNotification sizes the form to the names, places it just below the primary screen's working
 * area and starts _enterWait, which raises it 2 pixels per tick. Then _wait holds it for the
 * configured length and starts _leaveWait, which lowers it until it is off the area and closes it.
 * A click shows the parent form and sets _cancelled, which ends either slide early.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ObraRo.Twitteroo
{
    public class TwitterooNotification : TwitterooForm
    {
        private int _numberNew = 0;
        private string _names = string.Empty;
        /// <summary>
        /// This is set by a click or by any closing. Once true, the enter tick stops raising and
        /// hands on to _wait, and the leave tick closes at once.
        /// </summary>
        private bool _cancelled = false;
        /// <summary>
        /// When null, a click only closes the popup.
        /// </summary>
        private TwitterooView _parent = null;

        private System.ComponentModel.IContainer components = null;
        private Label lblNewMessages;
        private Label lblUsers;

        public int NumberNew
        {
            get { return _numberNew; }
            set { _numberNew = value; }
        }

        public string Names
        {
            get { return _names; }
            set { _names = value; }
        }

        public TwitterooView ParentForm
        {
            get { return _parent; }
            set { _parent = value; }
        }

        #region CreateVisible window code

        [DllImport("user32.dll", EntryPoint = "SetWindowPos")]
        protected static extern bool SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        /// <summary>
        /// SetWindowPos calls pass HWND_TOPMOST as the insert-after handle and SWP_NOACTIVATE, so
        /// each move keeps the popup on top without taking focus.
        /// </summary>
        public enum WindowFlags
        {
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
            SWP_NOACTIVATE = 16,
        }
        #endregion
        
        private const int GWL_EXSTYLE = -20;
        private const int WS_EX_TOOLWINDOW = 0x80;
        private const int WS_EX_APPWINDOW = 0x00040000;

        Timer _enterWait = new Timer ();
        Timer _wait = new Timer();
        Timer _leaveWait = new Timer();

        public TwitterooNotification()
        {
            InitializeComponent();
            // Adding the timers to components lets Dispose release them when the form closes.
            components = new System.ComponentModel.Container();
            components.Add(_enterWait);
            components.Add(_wait);
            components.Add(_leaveWait);
            Properties.Settings.Default.Reload();
            // Makes the base form's hit test treat the whole popup as caption and draw the
            // non-resizing corner.
            this.DisableResize = true;
            this.TopMost = true;
            this.Opacity = Properties.Settings.Default.NotificationOpacity;
            _wait.Tick += new EventHandler(wait_Tick);
            _enterWait.Tick += new EventHandler(enterWait_Tick);
            _leaveWait.Tick += new EventHandler(leaveWait_Tick);
            _wait.Interval = Properties.Settings.Default.ShowNotificationLength;
            _enterWait.Interval = 5;
            _leaveWait.Interval = 2;
        }

        private void TwitterooNotification_Load(object sender, EventArgs e)
        {
        }

        private void wait_Tick(object sender, EventArgs e)
        {
            _wait.Stop();
            _leaveWait.Start();
        }

        private void leaveWait_Tick(object sender, EventArgs e)
        {
            if (this.Top < Screen.PrimaryScreen.WorkingArea.Height && !_cancelled)
            {
                SetWindowPos((this.Handle), (int)WindowFlags.HWND_TOPMOST, this.Left, this.Top + 2, this.Width, this.Height, (uint)(WindowFlags.SWP_NOACTIVATE));
                this.Refresh();
            }
            else
            {
                _leaveWait.Stop();
                this.Close();
            }
        }

        private void enterWait_Tick(object sender, EventArgs e)
        {
            
            int screenLeft, screenTop;

            screenLeft = Screen.PrimaryScreen.WorkingArea.Width - this.Width - 10;
            // Raising stops once Top is at most 10 pixels above the bottom-aligned spot; with
            // working area height 1040 and form height 86, that is Top 944.
            screenTop = Screen.PrimaryScreen.WorkingArea.Height - (this.Height) - 10;

            if (this.Top > screenTop && !_cancelled)
            {
                SetWindowPos((this.Handle), (int)WindowFlags.HWND_TOPMOST, screenLeft, this.Top - 2, this.Width, this.Height, (uint)(WindowFlags.SWP_NOACTIVATE));
                this.Refresh();
            }
            else
            {
                _enterWait.Stop();
                _wait.Start();
            }
        }

        private void TwitterooNotification_Click(object sender, EventArgs e)
        {
            if (_parent != null)
            {
                _parent.Show();
                _parent.WindowState = FormWindowState.Normal;
                // Restores the parent and focuses its first child control.
                _parent.Controls[0].Focus();
            }
            _cancelled = true;
            this.Close();
        }

        private void TwitterooNotification_FormClosing(object sender, FormClosingEventArgs e)
        {
            _cancelled = true;
        }

        private void EnterNotification()
        {
            _enterWait.Start();
        }

        private void LeaveNotification()
        {
        }

        private Size GetStatusTextSize()
        {
            return TextRenderer.MeasureText(_names, lblUsers.Font, new Size(lblUsers.Width, lblUsers.Height), TextFormatFlags.LeftAndRightPadding);
        }

        public void ShowNotification()
        {
            
            Size targetSizeOfText = GetStatusTextSize();

            // This is a height in pixels, lines needed times line height. For example, text 500
            // wide in a 223-wide label needs 3 lines, and at 10 pixels high each that gives 30.
            int numLinesExpected = (int)(Math.Ceiling((double)targetSizeOfText.Width / lblUsers.Width) * targetSizeOfText.Height);

            // Grows the form by the text height beyond the label's height. With label height 33
            // and the values above, it grows by 7, and the label, anchored top and bottom,
            // stretches with it.
            int height = this.Height - (lblUsers.Height - (targetSizeOfText.Height + numLinesExpected));
            this.Height = height;
            int screenLeft, screenTop, left, top;
            
            screenLeft = Screen.PrimaryScreen.WorkingArea.Width - this.Width - 10;

            // Starting at the working area's height puts the form just below its visible part, so
            // the enter ticks slide it into view.
            top = Screen.PrimaryScreen.WorkingArea.Height;

            this.Top = top;
            this.Left = screenLeft;

            screenTop = Screen.PrimaryScreen.WorkingArea.Height;
            left = Screen.PrimaryScreen.WorkingArea.Width;

            SetWindowPos((this.Handle), (int)WindowFlags.HWND_TOPMOST, left - this.Width - 10 , screenTop, this.Width, this.Height, (uint)(WindowFlags.SWP_NOACTIVATE));

            lblNewMessages.Text = string.Format("{0} New Twitters", _numberNew.ToString());
            lblUsers.Text = _names;
            this.EnterNotification();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both labels forward clicks to the form's click handler, so clicking the text acts like
        /// clicking the popup.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TwitterooNotification));
            this.lblNewMessages = new System.Windows.Forms.Label();
            this.lblUsers = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblNewMessages
            // 
            this.lblNewMessages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNewMessages.BackColor = System.Drawing.Color.Transparent;
            this.lblNewMessages.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNewMessages.Location = new System.Drawing.Point(3, 21);
            this.lblNewMessages.Name = "lblNewMessages";
            this.lblNewMessages.Size = new System.Drawing.Size(225, 23);
            this.lblNewMessages.TabIndex = 2;
            this.lblNewMessages.Text = "10 New Twitters";
            this.lblNewMessages.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblNewMessages.Click += new System.EventHandler(this.TwitterooNotification_Click);
            // 
            // lblUsers
            // 
            this.lblUsers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUsers.Font = new System.Drawing.Font("Verdana", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUsers.Location = new System.Drawing.Point(5, 44);
            this.lblUsers.Name = "lblUsers";
            this.lblUsers.Size = new System.Drawing.Size(223, 33);
            this.lblUsers.TabIndex = 3;
            this.lblUsers.Text = "Alex Sample, Jamie Example, Sam Placeholder";
            this.lblUsers.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblUsers.Click += new System.EventHandler(this.TwitterooNotification_Click);
            // 
            // TwitterooNotification
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(231, 86);
            this.Controls.Add(this.lblNewMessages);
            this.Controls.Add(this.lblUsers);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TwitterooNotification";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.TransparencyKey = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(135)))));
            this.Click += new System.EventHandler(this.TwitterooNotification_Click);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TwitterooNotification_FormClosing);
            this.Load += new System.EventHandler(this.TwitterooNotification_Load);
            this.Controls.SetChildIndex(this.lblUsers, 0);
            this.Controls.SetChildIndex(this.lblNewMessages, 0);
            this.ResumeLayout(false);
        }
    }
}
