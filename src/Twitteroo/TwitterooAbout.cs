/*
 * Shows a fixed-size About window whose product and version labels are filled from the running
 * assembly's name. The constructor must call InitializeComponent first, because the labels it
 * writes to are created there.
 */
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace ObraRo.Twitteroo
{
    /// <summary>
    /// The About Twitteroo form.
    /// </summary>
    /// <seealso cref="ObraRo.Twitteroo.TwitterooForm" />
    public class TwitterooAbout : TwitterooForm
    {
        private PictureBox pctCredits;
        private Label lblProduct;
        private Label lblVersion;

        /// <summary>
        /// Initializes a new instance of the <see cref="TwitterooAbout" /> class.
        /// </summary>
        public TwitterooAbout()
        {
            InitializeComponent();

            DisableResize = true;

            AssemblyName assembly = typeof(TwitterooAbout).Assembly.GetName();
            lblProduct.Text = assembly.Name;
            lblVersion.Text = string.Format("Version {0}", assembly.Version);
        }

        /// <summary>
        /// Builds the controls of the form.
        /// </summary>
        private void InitializeComponent()
        {
            pctCredits = new PictureBox();
            lblProduct = new Label();
            lblVersion = new Label();
            ((ISupportInitialize)pctCredits).BeginInit();
            SuspendLayout();

            // pctCredits
            pctCredits.Image = Properties.Resources.TwitterooCredits;
            pctCredits.Location = new Point(12, 27);
            pctCredits.Name = "pctCredits";
            pctCredits.Size = new Size(200, 60);
            pctCredits.SizeMode = PictureBoxSizeMode.AutoSize;
            pctCredits.TabIndex = 0;
            pctCredits.TabStop = false;

            // lblProduct
            lblProduct.AutoSize = true;
            lblProduct.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblProduct.ForeColor = Color.FromArgb(51, 51, 51);
            lblProduct.Location = new Point(12, 96);
            lblProduct.Name = "lblProduct";
            lblProduct.TabIndex = 1;

            // lblVersion
            lblVersion.AutoSize = true;
            lblVersion.ForeColor = Color.FromArgb(51, 51, 51);
            lblVersion.Location = new Point(12, 114);
            lblVersion.Name = "lblVersion";
            lblVersion.TabIndex = 2;

            // TwitterooAbout
            AutoScaleDimensions = new SizeF(6F, 13F);
            ClientSize = new Size(224, 140);
            Controls.Add(pctCredits);
            Controls.Add(lblProduct);
            Controls.Add(lblVersion);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Name = "TwitterooAbout";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "About Twitteroo";
            Controls.SetChildIndex(pctCredits, 0);
            Controls.SetChildIndex(lblProduct, 0);
            Controls.SetChildIndex(lblVersion, 0);
            ((ISupportInitialize)pctCredits).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
