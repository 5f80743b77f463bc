using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Security.Permissions;

namespace ObraRo.Twitteroo
{
    /// <summary>
    /// Borderless base form. It draws its own border, header strip and rounded top corners, and
    /// answers hit-tests itself so the window drags and resizes without a title bar.
    /// </summary>
    public class TwitterooForm : Form
    {
    	#region Dragging and Resizing
   
        #region Mouse-Location Aware Dragging
        
        const int WM_NCLBUTTONDOWN = 0xA1;
        const int WM_NCHITTEST = 0x84;
        const int HT_TOP = 12;
        const int HT_BOTTOM = 15;
        const int HT_LEFT = 10;
        const int HT_RIGHT = 11;
        const int HT_BOTTOM_RIGHT = 17;
        const int HT_CAPTION = 0x0002;
        private const int MOUSEAWARE_BORDER_WIDTH = 6;
        private const int MOUSEAWARE_BORDER_WIDTH_AT_CORNER = 12;
        private bool _disableResize;

        /// <summary>
        /// WndProc
        /// Used for dragging and resizing the form without a titlebar
        /// Updated to allow dragging based on mouse position, rather than
        /// simply allowing dragging when the title bar is clicked.
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            //setup our own dragging
            if (m.Msg == WM_NCHITTEST)
            {
                // LParam packs screen coordinates, with y in the high word and x in the low word.
                // The short casts keep the sign for monitors left of or above the primary, e.g.
                // 0xFFF60014 gives x=20, y=-10.
                int lParam = (int)m.LParam.ToInt64();
                short y = (short)(lParam >> 16);
                short x = (short)(lParam);
                Point pt = PointToClient(new Point(x, y));

                // Tested first so the 12 px corner square wins over the bottom and right borders.
                // With DisableResize set, every branch falls through to caption.
                if (_disableResize == false && pt.Y > this.Height - MOUSEAWARE_BORDER_WIDTH_AT_CORNER && pt.X > this.Width - MOUSEAWARE_BORDER_WIDTH_AT_CORNER)//Bottom right
                {
                    m.Result = (IntPtr)HT_BOTTOM_RIGHT;
                }
                else if (_disableResize == false && pt.Y > this.Height - MOUSEAWARE_BORDER_WIDTH)//Bottom Border
                {
                    m.Result = (IntPtr)HT_BOTTOM;
                }
                else if (_disableResize == false && pt.Y < MOUSEAWARE_BORDER_WIDTH)//Top Border
                {
                    m.Result = (IntPtr)HT_TOP;
                }
                else if (_disableResize == false && pt.X < MOUSEAWARE_BORDER_WIDTH)//Left Border
                {
                    m.Result = (IntPtr)HT_LEFT;
                }
                else if (_disableResize == false && pt.X > this.Width - MOUSEAWARE_BORDER_WIDTH)//Right Border
                {
                    m.Result = (IntPtr)HT_RIGHT;
                }
                else
                {
                    // Any point not on a border acts as the title bar, so the whole form can be
                    // dragged.
                    m.Result = (IntPtr)HT_CAPTION;
                }
                // Skips base.WndProc so Windows sees the hit-test result set above.
                return;
            }
            //now handle normal application calls
            base.WndProc(ref m);
        }
        #endregion


        /// <summary>
        /// OnPaint
        /// Captures the paint event, segregating the form into the draggable area at the top
        /// and the anti-aliased border around the outer edge. This adds the effect
        /// of a borderless window with rounded corners without the space around the window
        /// found without proper antialiasing applied.
        /// After the bitmap is drawn, it is placed on the window.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            //Set up the image to hold the background we're going to construct
            Bitmap buffer = new Bitmap(this.Width, this.Height);

            //The Graphics object to do our work with
            Graphics graphics = System.Drawing.Graphics.FromImage(buffer);
          
            //Our pens for outlining our window
            Color borderColor = Color.FromArgb(255, 102, 127, 127);
            Pen border1 = new Pen(borderColor, 1);
            // This 20 px pen is drawn along y=10, so it fills the top 20 px as the header strip.
            Pen handleBorder = new Pen(borderColor, 20);
            
            //retrieve our images for the border effect from the resources
            int BRX = Properties.Resources.BottomRight.Width, BRY = Properties.Resources.BottomRight.Height;
            int TRX = Properties.Resources.TopRight.Width, TRY = Properties.Resources.TopRight.Height;

            //Set the parameters to replicate the "Windows look" as much as possible
            graphics.SmoothingMode = SmoothingMode.HighSpeed;
            graphics.CompositingQuality = CompositingQuality.HighQuality;
            graphics.InterpolationMode = InterpolationMode.High;
            
            //Hack to get the left border
            graphics.DrawLine(border1, 0, 0, 0, this.Height);
            //Hack to get our bottom border
            graphics.DrawLine(border1, 0, this.Height - 1, this.Width - 1, this.Height -1);
            //Hack to get the right border
            graphics.DrawLine(border1, this.Width - 1, this.Height-1, this.Width - 1, 0);
            //hack to get our top border
            graphics.DrawLine(border1, this.Width, 0, 0, 0);

            //Draw out top header area
            graphics.DrawLine(handleBorder, 0, handleBorder.Width / 2, this.Width, handleBorder.Width / 2);

            //Antialias the corners
            if (!_disableResize)
            {
                graphics.DrawImage(Properties.Resources.BottomRight, this.Width - BRX, this.Height - BRY, BRX, BRY);
            }
            else
            {
                graphics.DrawImage(Properties.Resources.BottomRightNoResize, this.Width - TRX, this.Height - TRY, TRX, TRY);
            }
            
            graphics.DrawImage(Properties.Resources.TopLeft, 0, 0, TRX, TRY);
            graphics.DrawImage(Properties.Resources.TopRight, this.Width - TRX, 0, TRX, TRY);

            //Cleanup
            border1.Dispose();
            handleBorder.Dispose();

            //Next we create a region to apply to our form so it fits our graphic the way we wanted
            GraphicsPath gp = new GraphicsPath();

            //We can trim off each of the corners at locations in our image that 
            //were not painted
            Point[] topLeft = new Point[8];
            // The eight pixels listed per corner are left out of the window region. That cuts a
            // stepped, rounded edge into each 5x5 top corner square.
            Point[] topRight = new Point[8];
            
            //fill these with the locations for each of the corners
            topLeft[0].X = 0;
            topLeft[0].Y = 0;
            topLeft[1].X = 1;
            topLeft[1].Y = 0;
            topLeft[2].X = 2;
            topLeft[2].Y = 0;
            topLeft[3].X = 3;
            topLeft[3].Y = 0;
            topLeft[4].X = 0;
            topLeft[4].Y = 1;
            topLeft[5].X = 1;
            topLeft[5].Y = 1;
            topLeft[6].X = 0;
            topLeft[6].Y = 2;
            topLeft[7].X = 0;
            topLeft[7].Y = 3;

            topRight[0].X = this.Width - 1;
            topRight[0].Y = 0;
            topRight[1].X = this.Width - 2;
            topRight[1].Y = 0;
            topRight[2].X = this.Width - 3;
            topRight[2].Y = 0;
            topRight[3].X = this.Width - 4;
            topRight[3].Y = 0;
            topRight[4].X = this.Width - 1;
            topRight[4].Y = 1;
            topRight[5].X = this.Width - 2;
            topRight[5].Y = 1;
            topRight[6].X = this.Width - 1;
            topRight[6].Y = 2;
            topRight[7].X = this.Width - 1;
            topRight[7].Y = 3;

            //top left corner
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    // Each pixel of the corner square that is not listed becomes a 1x1 rectangle
                    // of the region.
                    Point p = new Point(i, j);
                    bool add = false;
                    for (int k = 0; k < 8 && !add; k++)
                    {
                        Point p2 = topLeft[k];
                        if (p.Equals(p2))
                        {
                            add = true;
                            break;
                        }
                    }
                    if (!add)
                        gp.AddRectangle(new Rectangle(i, j, 1, 1));
                }
            }
            //top right corner
            for (int i = this.Width - 5; i < this.Width; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    Point p = new Point(i, j);
                    bool add = false;
                    for (int k = 0; k < 8 && !add; k++)
                    {
                        Point p2 = topRight[k];
                        if (p.Equals(p2))
                        {
                            add = true;
                            break;
                        }
                    }
                    if (!add)
                        gp.AddRectangle(new Rectangle(i, j, 1, 1));
                }
            }

            // Fills the rest: the top strip between the two corner squares and everything below
            // y=5. E.g. Width 420 gives a 410x5 strip starting at x=5.
            gp.AddRectangle(new Rectangle(5, 0, this.Width - 10, 5));
            gp.AddRectangle(new Rectangle(0, 5, this.Width, this.Height - 5));

            // A new region is built on every paint, so the previous one is disposed before it is
            // replaced.
            if (this.Region != null)
            {
                this.Region.Dispose();
                this.Region = null;
            }
            //Assign to this formthe path we carved out of the original image
            this.Region = new Region(gp);
            gp.Dispose();

            //Assign our background bitmap to the form and cleanup our Graphics & Image resources.
            e.Graphics.DrawImageUnscaled(buffer, 0, 0, this.Width, this.Height);
            graphics.Dispose();
            graphics = null;
            buffer.Dispose();
            buffer = null;

            // Called last so Paint handlers draw over the custom frame.
            base.OnPaint(e);
        }


        #endregion


        #region Setup Form

        private System.ComponentModel.IContainer components = null;
        private ToolTip toolTips;
        private PictureBox _logo;
        private PictureBox _close;

        public TwitterooForm()
        {
            // Must run first: toolTips is created there and used at the end of this constructor.
            InitializeComponent();

            Color twitterooGreen = Color.FromArgb(255, 149, 205, 196);
            Color twitterooGray = Color.FromArgb(255, 102, 127, 127);
            // No location is set here; TwitterooForm_SizeChanged keeps the close button 3 px from
            // the top-right corner.
            _close = new PictureBox();
            _logo = new PictureBox();

            _close.Image = Properties.Resources.Close;
            _logo.Image = Properties.Resources.FormLogo;
            _logo.Size = new Size(_logo.Image.Width, _logo.Image.Height);
            _logo.Location = new Point(6, 0);
            _logo.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            _logo.Click += new EventHandler(logo_Click);
            _logo.Cursor = Cursors.Hand;
            _logo.BackColor = twitterooGray;

            _close.Name = "btnClose";
            _close.Cursor = Cursors.Hand;
            _close.Size = new Size(_close.Image.Width, _close.Image.Height);
            _close.MouseEnter += new EventHandler(close_MouseEnter);
            _close.MouseLeave += new EventHandler(close_MouseLeave);
            _close.Click += new EventHandler(close_Click);
            _close.BackColor = twitterooGray;

            this.Controls.Add(_close);
            this.Controls.Add(_logo);
            this.BackColor = twitterooGreen;
            this.DoubleBuffered = true;
            // No system border or title bar; WndProc and OnPaint supply both.
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = global::ObraRo.Twitteroo.Properties.Resources.TwitterooIcon;
            this.ShowIcon = false;
            toolTips.SetToolTip(_close, "Close");
            toolTips.SetToolTip(_logo, "Visit vendor.example");

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // components owns toolTips.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TwitterooForm));
            this.toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // TwitterooForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(420, 273);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TwitterooForm";
            this.Text = "Twitteroo";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.TwitterooForm_Paint);
            this.SizeChanged += new System.EventHandler(this.TwitterooForm_SizeChanged);
            this.ResumeLayout(false);
        }

        #region Form Events

        private void logo_Click(object sender, EventArgs e)
        {
            try
            {
                // Any failure to open the browser is ignored, so the click never throws.
                System.Diagnostics.Process.Start("http://vendor.example/twitteroo");
            }
            catch (Exception)
            {

            }
        }



        private void TwitterooForm_Paint(object sender, PaintEventArgs e)
        {

        }
        
        private void close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        
        private void close_MouseLeave(object sender, EventArgs e)
        {
            _close.Image = Properties.Resources.Close;
        }

        private void close_MouseEnter(object sender, EventArgs e)
        {
            _close.Image = Properties.Resources.CloseOver;
        }

        private void TwitterooForm_SizeChanged(object sender, EventArgs e)
        {
            // Re-anchors the button on every size change, e.g. Width 420 with a 16 px image puts
            // it at x=401.
            _close.Location = new Point(this.Width - _close.Width - 3, 3);
        }

        #endregion

        /// <summary>
        /// Read by WndProc on every hit-test and by OnPaint to choose the bottom-right corner
        /// image.
        /// </summary>
        public bool DisableResize
        {
            get { return _disableResize; }
            set { _disableResize = value; }
        }

        #endregion

        protected override void OnResize(EventArgs e)
        {
            // Repaints only inside the custom region when one is set; false leaves child controls
            // un-invalidated.
            if (this.Region != null)
                this.Invalidate(this.Region, false);
            else
                this.Invalidate(false);
            base.OnResize(e);

        }

        double _previousOpacity = 1.0;

        /// <summary>
        /// The form is made fully opaque while moved or resized, and OnResizeEnd restores the value
        /// saved here.
        /// </summary>
        protected override void OnResizeBegin(EventArgs e)
        {
            _previousOpacity = this.Opacity;
            this.Opacity = 1.0;

            base.OnResizeBegin(e);
        }

        protected override void OnResizeEnd(EventArgs e)
        {
            this.Opacity = _previousOpacity;
            base.OnResizeEnd(e);
        }
    }
}
