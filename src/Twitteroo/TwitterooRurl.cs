/*
 * Asks for a long URL and shortens it through RurlLib, using the API key from the application
 * settings. The caller reads the result from Rurl after the dialog closes. OK, or Enter through
 * AcceptButton, trims the text; on success it stores the short URL and closes the form. On any
 * exception the form stays open and shows the message in red instead. Cancel, or Escape through
 * CancelButton, closes the form and leaves Rurl empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObraRo.Rurl;
using ObraRo.Twitteroo.Properties;

namespace ObraRo.Twitteroo
{
    /// <summary>
    /// The Insert Short URL form: turns a long URL into a short one with RurlLib.
    /// </summary>
    /// <seealso cref="ObraRo.Twitteroo.TwitterooForm" />
    public class TwitterooRurl : TwitterooForm
    {
        private GroupBox grpLongUrl;
        private TextBox txtLongUrl;
        private Label lblError;
        private Button btnCancel;
        private Button btnOk;

        private string _rurl = string.Empty;

        /// <summary>
        /// Gets the short URL, or <see cref="string.Empty"/> when none was made.
        /// </summary>
        public string Rurl
        {
            get { return _rurl; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TwitterooRurl" /> class.
        /// </summary>
        public TwitterooRurl()
        {
            InitializeComponent();

            DisableResize = true;
        }

        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Handles the Click event of the btnOk control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // If CreateRurl throws, _rurl keeps its previous value and the form stays open so
                // the user can edit the URL and try again.
                _rurl = RurlLib.CreateRurl(txtLongUrl.Text.Trim(), Settings.Default.RurlApiKey);
                Close();
            }
            catch (Exception ex)
            {
                // An exception from CreateRurl or from reading the setting ends up here as text.
                lblError.Text = ex.Message;
            }
        }

        /// <summary>
        /// Builds the controls of the form.
        /// </summary>
        private void InitializeComponent()
        {
            grpLongUrl = new GroupBox();
            txtLongUrl = new TextBox();
            lblError = new Label();
            btnCancel = new Button();
            btnOk = new Button();
            grpLongUrl.SuspendLayout();
            SuspendLayout();

            // grpLongUrl
            grpLongUrl.BackColor = Color.Transparent;
            grpLongUrl.Controls.Add(txtLongUrl);
            grpLongUrl.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            grpLongUrl.Location = new Point(12, 27);
            grpLongUrl.Name = "grpLongUrl";
            grpLongUrl.Size = new Size(296, 52);
            grpLongUrl.TabIndex = 0;
            grpLongUrl.TabStop = false;
            grpLongUrl.Text = "Long URL";

            // txtLongUrl
            txtLongUrl.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtLongUrl.Location = new Point(9, 20);
            txtLongUrl.Name = "txtLongUrl";
            txtLongUrl.Size = new Size(277, 21);
            txtLongUrl.TabIndex = 0;

            // lblError
            lblError.ForeColor = Color.FromArgb(153, 0, 0);
            lblError.Location = new Point(12, 84);
            lblError.Name = "lblError";
            lblError.Size = new Size(296, 52);
            lblError.TabIndex = 3;

            // btnCancel
            btnCancel.BackColor = Color.FromArgb(128, 166, 166);
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.FlatAppearance.BorderColor = Color.FromArgb(102, 127, 127);
            btnCancel.FlatAppearance.MouseDownBackColor = Color.FromArgb(133, 174, 174);
            btnCancel.FlatAppearance.MouseOverBackColor = Color.FromArgb(133, 174, 174);
            btnCancel.FlatStyle = FlatStyle.Flat;
            btnCancel.ForeColor = Color.White;
            btnCancel.Location = new Point(12, 142);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(62, 23);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = false;
            btnCancel.Click += new EventHandler(btnCancel_Click);

            // btnOk
            btnOk.BackColor = Color.FromArgb(128, 166, 166);
            btnOk.FlatAppearance.BorderColor = Color.FromArgb(102, 127, 127);
            btnOk.FlatAppearance.MouseDownBackColor = Color.FromArgb(133, 174, 174);
            btnOk.FlatAppearance.MouseOverBackColor = Color.FromArgb(133, 174, 174);
            btnOk.FlatStyle = FlatStyle.Flat;
            btnOk.ForeColor = Color.White;
            btnOk.Location = new Point(246, 142);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(62, 23);
            btnOk.TabIndex = 1;
            btnOk.Text = "OK";
            btnOk.UseVisualStyleBackColor = false;
            btnOk.Click += new EventHandler(btnOk_Click);

            // TwitterooRurl
            AcceptButton = btnOk;
            AutoScaleDimensions = new SizeF(6F, 13F);
            CancelButton = btnCancel;
            ClientSize = new Size(321, 177);
            Controls.Add(grpLongUrl);
            Controls.Add(lblError);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Name = "TwitterooRurl";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Insert Short URL";
            Controls.SetChildIndex(btnCancel, 0);
            Controls.SetChildIndex(btnOk, 0);
            Controls.SetChildIndex(lblError, 0);
            Controls.SetChildIndex(grpLongUrl, 0);
            grpLongUrl.ResumeLayout(false);
            grpLongUrl.PerformLayout();
            ResumeLayout(false);
        }
    }
}
