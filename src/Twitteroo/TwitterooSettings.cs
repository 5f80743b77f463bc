/*
 * Shows a settings window whose controls mirror the values in Settings.Default. The constructor
 * builds the controls, and the Load event then calls LoadSettings, which rereads the stored
 * settings and turns each number or flag into the text of its drop-down through the Get...Text
 * helpers. Save runs the reverse path: SaveSettings parses each control's text back through the
 * Get...Milliseconds and GetShowTimeline helpers, writes every setting and persists them before
 * the window closes. Cancel closes without writing. The username and password go through
 * Security.Encrypt and Security.Decrypt with the same _special value in both directions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObraRo.Twitteroo.Properties;

namespace ObraRo.Twitteroo
{
    /// <summary>
    /// The Twitteroo Settings form.
    /// </summary>
    /// <seealso cref="ObraRo.Twitteroo.TwitterooForm" />
    public class TwitterooSettings : TwitterooForm
    {
        /// <summary>
        /// Container for designer components; Dispose releases it only when it has been assigned.
        /// </summary>
        private IContainer components;
        private GroupBox grpBehavior;
        private ComboBox ddlTimeline;
        private Label lblTimeline;
        private ComboBox ddlUpdateFrequency;
        private Label lblUpdateFrequency;
        private GroupBox grpTwitterAccount;
        /// <summary>
        /// Masked with '*' in InitializeComponent; it receives the decrypted stored password on
        /// load, and its text is encrypted on save.
        /// </summary>
        private TextBox txtPassword;
        private Label lblPassword;
        private TextBox txtUsername;
        private Label lblUsername;
        private Button btnCancel;
        private Button btnSave;
        private GroupBox grpNotifications;
        private ComboBox ddlNotificationLength;
        private Label lblNotificationLength;
        private ComboBox ddlNotificationOpacity;
        private Label lblTransparency;
        private GroupBox grpTwitterooWindow;
        private ComboBox ddlFontSize;
        private Label lblFontSize;
        private ComboBox ddlMainTransparency;
        private Label lblMainTransparency;
        private ComboBox ddlPlaySound;
        private Label lblPlaySound;

        /// <summary>
        /// The special password reference.
        /// </summary>
        /// <remarks>
        /// This special value is used during encryption / decryption.
        /// </remarks>
        private string _special = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="TwitterooSettings" /> class.
        /// </summary>
        public TwitterooSettings()
        {
            // Must run first so every control field exists before the Load handler fills the
            // controls.
            InitializeComponent();

            // Set after the controls are built; the flag belongs to the TwitterooForm base.
            DisableResize = true;
        }

        /// <summary>
        /// Releases the resources used by the form.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the managed container is released here, and only on an explicit dispose; the
            // base call below runs in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without calling SaveSettings, so any edits stay only in the controls and are
            // discarded with the form.
            Close();
        }

        /// <summary>
        /// Handles the Click event of the btnSave control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Settings are written and persisted before Close, so the stored values are complete
            // by the time the window goes away.
            SaveSettings();
            Close();
        }

        /// <summary>
        /// Handles the Load event of the TwitterooSettings control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void TwitterooSettings_Load(object sender, EventArgs e)
        {
            // Filling the controls here rather than in the constructor means each opening of the
            // form shows the currently stored settings.
            LoadSettings();
        }

        /// <summary>
        /// Saves the settings.
        /// </summary>
        private void SaveSettings()
        {
            // A name that is empty or only whitespace is stored as an empty string. Otherwise the
            // untrimmed text is encrypted, so any surrounding spaces are kept in the stored value.
            Settings.Default.TwitterUsername = txtUsername.Text.Trim().Length > 0 ? Security.Encrypt(txtUsername.Text, _special) : string.Empty;
            // Same rule as the username: blank or whitespace-only input clears the stored password
            // instead of encrypting it.
            Settings.Default.TwitterPassword = txtPassword.Text.Trim().Length > 0 ? Security.Encrypt(txtPassword.Text, _special) : string.Empty;
            Settings.Default.UpdateFrequency = GetUpdateFrequencyMilliseconds();
            Settings.Default.ShowNotificationLength = GetShowNotificationMilliseconds();
            Settings.Default.NotificationOpacity = Convert.ToDouble(ddlNotificationOpacity.Text.Replace("%", string.Empty)) / 100.0;
            Settings.Default.ShowFriendsTimeline = GetShowTimeline();
            Settings.Default.MainTransparency = Convert.ToDouble(ddlMainTransparency.Text.Replace("%", string.Empty)) / 100.0;
            // The font size items are whole numbers from 8 to 18, so the text parses directly to
            // an int.
            Settings.Default.FontSize = Convert.ToInt32(ddlFontSize.Text);
            // Lowercasing lets the item "Yes, please!" match. Any other text, including "No,
            // thanks." or no selection, stores false.
            Settings.Default.PlaySoundOnNewTweets = ddlPlaySound.Text.ToLower().Equals("yes, please!");
            // Persists all the values assigned above to the user's settings store in one call.
            Settings.Default.Save();
        }

        /// <summary>
        /// Loads the settings.
        /// </summary>
        private void LoadSettings()
        {
            // Reload discards any unsaved in-memory changes, so the controls show the last
            // persisted values.
            Settings.Default.Reload();

            // An empty stored value is skipped rather than decrypted, which leaves the text box
            // unchanged.
            if (!string.IsNullOrEmpty(Settings.Default.TwitterUsername))
            {
                txtUsername.Text = Security.Decrypt(Settings.Default.TwitterUsername, _special);
            }

            if (!string.IsNullOrEmpty(Settings.Default.TwitterPassword))
            {
                txtPassword.Text = Security.Decrypt(Settings.Default.TwitterPassword, _special);
            }

            // Reverses the save scaling: 0.5 becomes 50 and then "50%".
            ddlNotificationOpacity.Text = (Settings.Default.NotificationOpacity * 100.0) + "%";
            // The stored interval in milliseconds becomes the item text, e.g. 300000 gives "Every
            // 5 minutes".
            ddlUpdateFrequency.Text = GetUpdateFrequencyText(Settings.Default.UpdateFrequency);
            ddlNotificationLength.Text = GetShowNotificationText(Settings.Default.ShowNotificationLength);
            ddlTimeline.Text = GetShowTimelineText(Settings.Default.ShowFriendsTimeline);
            ddlMainTransparency.Text = (Settings.Default.MainTransparency * 100.0) + "%";
            ddlFontSize.Text = Settings.Default.FontSize.ToString();
            // These two strings match the drop-down items, which the save path compares
            // case-insensitively.
            ddlPlaySound.Text = Settings.Default.PlaySoundOnNewTweets ? "Yes, please!" : "No, thanks.";
        }

        /// <summary>
        /// Gets the update frequency milliseconds.
        /// </summary>
        /// <returns></returns>
        private int GetUpdateFrequencyMilliseconds()
        {
            // Default used when the text matches no case, for example when nothing is selected;
            // 60000 ms is one minute.
            int updateFrequency = 60000;

            // The items are mixed case, so the text is lowercased to match the lowercase case
            // labels.
            switch (ddlUpdateFrequency.Text.ToLower())
            {
                case "every 1 minute":
                    updateFrequency = 60000;
                    break;
                case "every 3 minutes":
                    // Minutes map to milliseconds as minutes × 60000, e.g. 3 × 60000 = 180000.
                    updateFrequency = 180000;
                    break;
                case "every 5 minutes":
                    updateFrequency = 300000;
                    break;
                case "every 10 minutes":
                    updateFrequency = 600000;
                    break;
                case "every 15 minutes":
                    updateFrequency = 900000;
                    break;
                case "every 30 minutes":
                    updateFrequency = 1800000;
                    break;
                case "every hour":
                    // One hour is 60 × 60000 = 3600000 ms.
                    updateFrequency = 3600000;
                    break;
                default:
                    break;
            }

            return updateFrequency;
        }

        /// <summary>
        /// Gets the update frequency text.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private string GetUpdateFrequencyText(int value)
        {
            // Any value outside the seven listed, e.g. 120000, shows as "Every 1 minute", so
            // saving without changing the selection stores 60000.
            string updateFrequency = "Every 1 minute";

            switch (value)
            {
                case 60000:
                    updateFrequency = "Every 1 minute";
                    break;
                case 180000:
                    updateFrequency = "Every 3 minutes";
                    break;
                case 300000:
                    updateFrequency = "Every 5 minutes";
                    break;
                case 600000:
                    updateFrequency = "Every 10 minutes";
                    break;
                case 900000:
                    updateFrequency = "Every 15 minutes";
                    break;
                case 1800000:
                    updateFrequency = "Every 30 minutes";
                    break;
                case 3600000:
                    updateFrequency = "Every hour";
                    break;
                default:
                    break;
            }

            return updateFrequency;
        }

        /// <summary>
        /// Gets the show notification milliseconds.
        /// </summary>
        /// <returns></returns>
        private int GetShowNotificationMilliseconds()
        {
            // Falls back to one second when the text matches no item.
            int showNotificationLength = 1000;

            switch (ddlNotificationLength.Text.ToLower())
            {
                // Each entry is seconds × 1000, e.g. "8 seconds" gives 8000.
                case "1 second":
                    showNotificationLength = 1000;
                    break;
                case "3 seconds":
                    showNotificationLength = 3000;
                    break;
                case "5 seconds":
                    showNotificationLength = 5000;
                    break;
                case "8 seconds":
                    showNotificationLength = 8000;
                    break;
                case "10 seconds":
                    showNotificationLength = 10000;
                    break;
                case "15 seconds":
                    showNotificationLength = 15000;
                    break;
                default:
                    break;
            }

            return showNotificationLength;
        }

        /// <summary>
        /// Gets the show notification text.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private string GetShowNotificationText(int value)
        {
            // A value with no matching item, such as 2000, displays as "1 second" and is saved
            // back as 1000.
            string showNotificationLength = "1 second";

            switch (value)
            {
                case 1000:
                    showNotificationLength = "1 second";
                    break;
                case 3000:
                    showNotificationLength = "3 seconds";
                    break;
                case 5000:
                    showNotificationLength = "5 seconds";
                    break;
                case 8000:
                    showNotificationLength = "8 seconds";
                    break;
                case 10000:
                    showNotificationLength = "10 seconds";
                    break;
                case 15000:
                    showNotificationLength = "15 seconds";
                    break;
                default:
                    break;
            }

            return showNotificationLength;
        }

        /// <summary>
        /// Gets the show timeline.
        /// </summary>
        /// <returns></returns>
        private bool GetShowTimeline()
        {
            // True (the friends timeline) is the fallback when the text matches neither item.
            bool showTimeline = true;

            // Lowercased so that the items "Show Friends Timeline" and "Show Public Timeline"
            // match the case labels.
            switch (ddlTimeline.Text.ToLower())
            {
                case "show friends timeline":
                    showTimeline = true;
                    break;
                case "show public timeline":
                    showTimeline = false;
                    break;
                default:
                    break;
            }

            return showTimeline;
        }

        /// <summary>
        /// Gets the show timeline text.
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        /// <returns></returns>
        private string GetShowTimelineText(bool value)
        {
            // Returns lowercase text; GetShowTimeline lowercases before comparing, so either
            // casing reads back as the same flag.
            string showTimeline = "show friends timeline";

            if (value == true)
            {
                showTimeline = "show friends timeline";
            }
            else
            {
                showTimeline = "show public timeline";
            }

            return showTimeline;
        }

        /// <summary>
        /// Builds the controls of the form.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TwitterooSettings));
            grpBehavior = new GroupBox();
            ddlTimeline = new ComboBox();
            lblTimeline = new Label();
            ddlUpdateFrequency = new ComboBox();
            lblUpdateFrequency = new Label();
            grpTwitterAccount = new GroupBox();
            txtPassword = new TextBox();
            lblPassword = new Label();
            txtUsername = new TextBox();
            lblUsername = new Label();
            btnCancel = new Button();
            btnSave = new Button();
            grpNotifications = new GroupBox();
            ddlPlaySound = new ComboBox();
            lblPlaySound = new Label();
            ddlNotificationLength = new ComboBox();
            lblNotificationLength = new Label();
            ddlNotificationOpacity = new ComboBox();
            lblTransparency = new Label();
            grpTwitterooWindow = new GroupBox();
            ddlFontSize = new ComboBox();
            lblFontSize = new Label();
            ddlMainTransparency = new ComboBox();
            lblMainTransparency = new Label();
            grpBehavior.SuspendLayout();
            grpTwitterAccount.SuspendLayout();
            grpNotifications.SuspendLayout();
            grpTwitterooWindow.SuspendLayout();
            SuspendLayout();

            // grpBehavior
            grpBehavior.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            grpBehavior.BackColor = Color.Transparent;
            grpBehavior.Controls.Add(ddlTimeline);
            grpBehavior.Controls.Add(lblTimeline);
            grpBehavior.Controls.Add(ddlUpdateFrequency);
            grpBehavior.Controls.Add(lblUpdateFrequency);
            grpBehavior.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            grpBehavior.Location = new Point(12, 98);
            grpBehavior.Name = "grpBehavior";
            grpBehavior.Size = new Size(296, 66);
            grpBehavior.TabIndex = 1;
            grpBehavior.TabStop = false;
            grpBehavior.Text = "Behavior";

            // ddlTimeline
            ddlTimeline.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ddlTimeline.DropDownStyle = ComboBoxStyle.DropDownList;
            ddlTimeline.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ddlTimeline.FormattingEnabled = true;
            ddlTimeline.Items.AddRange(new object[] {
                "Show Friends Timeline",
                "Show Public Timeline"});
            ddlTimeline.Location = new Point(150, 32);
            ddlTimeline.Name = "ddlTimeline";
            ddlTimeline.Size = new Size(136, 21);
            ddlTimeline.TabIndex = 3;

            // lblTimeline
            lblTimeline.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblTimeline.AutoSize = true;
            lblTimeline.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblTimeline.Location = new Point(147, 16);
            lblTimeline.Name = "lblTimeline";
            lblTimeline.Size = new Size(49, 13);
            lblTimeline.TabIndex = 2;
            lblTimeline.Text = "Timeline:";

            // ddlUpdateFrequency
            ddlUpdateFrequency.DropDownStyle = ComboBoxStyle.DropDownList;
            ddlUpdateFrequency.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ddlUpdateFrequency.FormattingEnabled = true;
            ddlUpdateFrequency.Items.AddRange(new object[] {
                "Every 1 minute",
                "Every 3 minutes",
                "Every 5 minutes",
                "Every 10 minutes",
                "Every 15 minutes",
                "Every 30 minutes",
                "Every hour"});
            ddlUpdateFrequency.Location = new Point(9, 32);
            ddlUpdateFrequency.Name = "ddlUpdateFrequency";
            ddlUpdateFrequency.Size = new Size(135, 21);
            ddlUpdateFrequency.TabIndex = 1;

            // lblUpdateFrequency
            lblUpdateFrequency.AutoSize = true;
            lblUpdateFrequency.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblUpdateFrequency.Location = new Point(6, 16);
            lblUpdateFrequency.Name = "lblUpdateFrequency";
            lblUpdateFrequency.Size = new Size(100, 13);
            lblUpdateFrequency.TabIndex = 0;
            lblUpdateFrequency.Text = "Update Frequency:";

            // grpTwitterAccount
            grpTwitterAccount.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            grpTwitterAccount.BackColor = Color.Transparent;
            grpTwitterAccount.Controls.Add(txtPassword);
            grpTwitterAccount.Controls.Add(lblPassword);
            grpTwitterAccount.Controls.Add(txtUsername);
            grpTwitterAccount.Controls.Add(lblUsername);
            grpTwitterAccount.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            grpTwitterAccount.Location = new Point(12, 27);
            grpTwitterAccount.Name = "grpTwitterAccount";
            grpTwitterAccount.Size = new Size(296, 65);
            grpTwitterAccount.TabIndex = 0;
            grpTwitterAccount.TabStop = false;
            grpTwitterAccount.Text = "Twitter Account";

            // txtPassword
            txtPassword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtPassword.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtPassword.Location = new Point(150, 32);
            txtPassword.Name = "txtPassword";
            txtPassword.PasswordChar = '*';
            txtPassword.Size = new Size(136, 21);
            txtPassword.TabIndex = 3;

            // lblPassword
            lblPassword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblPassword.AutoSize = true;
            lblPassword.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblPassword.Location = new Point(147, 16);
            lblPassword.Name = "lblPassword";
            lblPassword.Size = new Size(57, 13);
            lblPassword.TabIndex = 2;
            lblPassword.Text = "Password:";

            // txtUsername
            txtUsername.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtUsername.Location = new Point(9, 32);
            txtUsername.Name = "txtUsername";
            txtUsername.Size = new Size(135, 21);
            txtUsername.TabIndex = 1;

            // lblUsername
            lblUsername.AutoSize = true;
            lblUsername.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblUsername.Location = new Point(6, 16);
            lblUsername.Name = "lblUsername";
            lblUsername.Size = new Size(59, 13);
            lblUsername.TabIndex = 0;
            lblUsername.Text = "Username:";

            // btnCancel
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnCancel.BackColor = Color.FromArgb(128, 166, 166);
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.FlatAppearance.BorderColor = Color.FromArgb(102, 127, 127);
            btnCancel.FlatAppearance.MouseDownBackColor = Color.FromArgb(133, 174, 174);
            btnCancel.FlatAppearance.MouseOverBackColor = Color.FromArgb(133, 174, 174);
            btnCancel.FlatStyle = FlatStyle.Flat;
            btnCancel.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnCancel.ForeColor = Color.White;
            btnCancel.Location = new Point(12, 376);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(62, 23);
            btnCancel.TabIndex = 5;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = false;
            btnCancel.Click += new EventHandler(btnCancel_Click);

            // btnSave
            btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnSave.BackColor = Color.FromArgb(128, 166, 166);
            btnSave.FlatAppearance.BorderColor = Color.FromArgb(102, 127, 127);
            btnSave.FlatAppearance.MouseDownBackColor = Color.FromArgb(133, 174, 174);
            btnSave.FlatAppearance.MouseOverBackColor = Color.FromArgb(133, 174, 174);
            btnSave.FlatStyle = FlatStyle.Flat;
            btnSave.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnSave.ForeColor = Color.White;
            btnSave.Location = new Point(246, 376);
            btnSave.Name = "btnSave";
            btnSave.Size = new Size(62, 23);
            btnSave.TabIndex = 4;
            btnSave.Text = "Save";
            btnSave.UseVisualStyleBackColor = false;
            btnSave.Click += new EventHandler(btnSave_Click);

            // grpNotifications
            grpNotifications.Controls.Add(ddlPlaySound);
            grpNotifications.Controls.Add(lblPlaySound);
            grpNotifications.Controls.Add(ddlNotificationLength);
            grpNotifications.Controls.Add(lblNotificationLength);
            grpNotifications.Controls.Add(ddlNotificationOpacity);
            grpNotifications.Controls.Add(lblTransparency);
            grpNotifications.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            grpNotifications.Location = new Point(12, 242);
            grpNotifications.Name = "grpNotifications";
            grpNotifications.Size = new Size(296, 107);
            grpNotifications.TabIndex = 3;
            grpNotifications.TabStop = false;
            grpNotifications.Text = "Notifications";

            // ddlPlaySound
            ddlPlaySound.DropDownStyle = ComboBoxStyle.DropDownList;
            ddlPlaySound.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ddlPlaySound.FormattingEnabled = true;
            ddlPlaySound.Items.AddRange(new object[] {
                "Yes, please!",
                "No, thanks."});
            ddlPlaySound.Location = new Point(9, 74);
            ddlPlaySound.Name = "ddlPlaySound";
            ddlPlaySound.Size = new Size(135, 21);
            ddlPlaySound.TabIndex = 5;

            // lblPlaySound
            lblPlaySound.AutoSize = true;
            lblPlaySound.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblPlaySound.Location = new Point(6, 58);
            lblPlaySound.Name = "lblPlaySound";
            lblPlaySound.Size = new Size(120, 13);
            lblPlaySound.TabIndex = 4;
            lblPlaySound.Text = "Sound On New Tweets:";

            // ddlNotificationLength
            ddlNotificationLength.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ddlNotificationLength.DropDownStyle = ComboBoxStyle.DropDownList;
            ddlNotificationLength.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ddlNotificationLength.FormattingEnabled = true;
            ddlNotificationLength.Items.AddRange(new object[] {
                "1 second",
                "3 seconds",
                "5 seconds",
                "8 seconds",
                "10 seconds",
                "15 seconds"});
            ddlNotificationLength.Location = new Point(150, 32);
            ddlNotificationLength.Name = "ddlNotificationLength";
            ddlNotificationLength.Size = new Size(136, 21);
            ddlNotificationLength.TabIndex = 3;

            // lblNotificationLength
            lblNotificationLength.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblNotificationLength.AutoSize = true;
            lblNotificationLength.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblNotificationLength.Location = new Point(147, 16);
            lblNotificationLength.Name = "lblNotificationLength";
            lblNotificationLength.Size = new Size(101, 13);
            lblNotificationLength.TabIndex = 2;
            lblNotificationLength.Text = "Notification Length:";

            // ddlNotificationOpacity
            ddlNotificationOpacity.DropDownStyle = ComboBoxStyle.DropDownList;
            ddlNotificationOpacity.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ddlNotificationOpacity.FormattingEnabled = true;
            ddlNotificationOpacity.Items.AddRange(new object[] {
                "10%",
                "20%",
                "30%",
                "40%",
                "50%",
                "60%",
                "70%",
                "80%",
                "90%",
                "100%"});
            ddlNotificationOpacity.Location = new Point(9, 32);
            ddlNotificationOpacity.Name = "ddlNotificationOpacity";
            ddlNotificationOpacity.Size = new Size(135, 21);
            ddlNotificationOpacity.TabIndex = 1;

            // lblTransparency
            lblTransparency.AutoSize = true;
            lblTransparency.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblTransparency.Location = new Point(6, 16);
            lblTransparency.Name = "lblTransparency";
            lblTransparency.Size = new Size(77, 13);
            lblTransparency.TabIndex = 0;
            lblTransparency.Text = "Transparency:";

            // grpTwitterooWindow
            grpTwitterooWindow.Controls.Add(ddlFontSize);
            grpTwitterooWindow.Controls.Add(lblFontSize);
            grpTwitterooWindow.Controls.Add(ddlMainTransparency);
            grpTwitterooWindow.Controls.Add(lblMainTransparency);
            grpTwitterooWindow.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            grpTwitterooWindow.Location = new Point(12, 170);
            grpTwitterooWindow.Name = "grpTwitterooWindow";
            grpTwitterooWindow.Size = new Size(296, 66);
            grpTwitterooWindow.TabIndex = 2;
            grpTwitterooWindow.TabStop = false;
            grpTwitterooWindow.Text = "Twitteroo Window";

            // ddlFontSize
            ddlFontSize.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ddlFontSize.DropDownStyle = ComboBoxStyle.DropDownList;
            ddlFontSize.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ddlFontSize.FormattingEnabled = true;
            ddlFontSize.Items.AddRange(new object[] {
                "8",
                "9",
                "10",
                "11",
                "12",
                "13",
                "14",
                "15",
                "16",
                "17",
                "18"});
            ddlFontSize.Location = new Point(150, 32);
            ddlFontSize.Name = "ddlFontSize";
            ddlFontSize.Size = new Size(136, 21);
            ddlFontSize.TabIndex = 3;

            // lblFontSize
            lblFontSize.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblFontSize.AutoSize = true;
            lblFontSize.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblFontSize.Location = new Point(147, 16);
            lblFontSize.Name = "lblFontSize";
            lblFontSize.Size = new Size(55, 13);
            lblFontSize.TabIndex = 2;
            lblFontSize.Text = "Font Size:";

            // ddlMainTransparency
            ddlMainTransparency.DropDownStyle = ComboBoxStyle.DropDownList;
            ddlMainTransparency.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ddlMainTransparency.FormattingEnabled = true;
            ddlMainTransparency.Items.AddRange(new object[] {
                "10%",
                "20%",
                "30%",
                "40%",
                "50%",
                "60%",
                "70%",
                "80%",
                "90%",
                "100%"});
            ddlMainTransparency.Location = new Point(9, 32);
            ddlMainTransparency.Name = "ddlMainTransparency";
            ddlMainTransparency.Size = new Size(135, 21);
            ddlMainTransparency.TabIndex = 1;

            // lblMainTransparency
            lblMainTransparency.AutoSize = true;
            lblMainTransparency.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblMainTransparency.Location = new Point(6, 16);
            lblMainTransparency.Name = "lblMainTransparency";
            lblMainTransparency.Size = new Size(77, 13);
            lblMainTransparency.TabIndex = 0;
            lblMainTransparency.Text = "Transparency:";

            // TwitterooSettings
            AcceptButton = btnSave;
            AutoScaleDimensions = new SizeF(6F, 13F);
            CancelButton = btnCancel;
            ClientSize = new Size(321, 411);
            Controls.Add(grpTwitterooWindow);
            Controls.Add(grpNotifications);
            Controls.Add(btnSave);
            Controls.Add(btnCancel);
            Controls.Add(grpBehavior);
            Controls.Add(grpTwitterAccount);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "TwitterooSettings";
            ShowIcon = true;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            Load += new EventHandler(TwitterooSettings_Load);
            Controls.SetChildIndex(grpTwitterAccount, 0);
            Controls.SetChildIndex(grpBehavior, 0);
            Controls.SetChildIndex(btnCancel, 0);
            Controls.SetChildIndex(btnSave, 0);
            Controls.SetChildIndex(grpNotifications, 0);
            Controls.SetChildIndex(grpTwitterooWindow, 0);
            grpBehavior.ResumeLayout(false);
            grpBehavior.PerformLayout();
            grpTwitterAccount.ResumeLayout(false);
            grpTwitterAccount.PerformLayout();
            grpNotifications.ResumeLayout(false);
            grpNotifications.PerformLayout();
            grpTwitterooWindow.ResumeLayout(false);
            grpTwitterooWindow.PerformLayout();
            ResumeLayout(false);
        }
    }
}
