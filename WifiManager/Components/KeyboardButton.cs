/*
 * A flat button for the on-screen keyboard that swaps between an up and a down background bitmap
 * on mouse events. The constructors pick the bitmaps and an optional icon from embedded resources,
 * then InitializeLayout applies the shared look and size. With KeepPressed set, the button works
 * as a toggle: each mouse down flips the pressed flag, and mouse up keeps the down image while it
 * is set.
 */
namespace WifiManager.Components {
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class KeyboardButton : Button {
        #region Fields

        private IContainer components = null;
        /// <summary>
        /// Only changed when KeepPressed is true; while set, OnMouseUp leaves the down image
        /// showing.
        /// </summary>
        private bool pressed;
        private Image buttonImage = null;
        private readonly Image backgroundImageMouseUp;
        private readonly Image backgroundImageMouseDown;

        #endregion Fields

        #region Constructors

        public KeyboardButton() {
            InitializeComponent();
            backgroundImageMouseUp = Controller.GetResourceBitmap("bKey.png");
            backgroundImageMouseDown = Controller.GetResourceBitmap("bKey_over.png");
            // The parameterless form makes a blank 50 by 50 key.
            InitializeLayout("", 50, 50);
        }

        public KeyboardButton(string text, int width, int height, string image) {
            InitializeComponent();
            // A width of exactly 150 selects the wide space-bar bitmaps; any other width uses the
            // normal key images.
            if (width == 150) {
                backgroundImageMouseUp = Controller.GetResourceBitmap("bKeySpace.png");
                backgroundImageMouseDown = Controller.GetResourceBitmap("bKeySpace_over.png");
            }
            else {
                backgroundImageMouseUp = Controller.GetResourceBitmap("bKey.png");
                backgroundImageMouseDown = Controller.GetResourceBitmap("bKey_over.png");
            }
            if (!string.IsNullOrEmpty(image)) {
                // GetResourceBitmap returns null when no resource has that name, leaving the
                // button without an icon.
                buttonImage = Controller.GetResourceBitmap(image);
            }
            InitializeLayout(text, width, height);
        }

        #endregion Constructors

        #region Methods

        private void InitializeLayout(string text, int width, int height) {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            FlatAppearance.MouseOverBackColor = FlatAppearance.MouseDownBackColor = BackColor = Color.Black;
            ForeColor = Color.DarkOrange;
            Margin = new Padding(0);
            Font = new Font(FontFamily.GenericSansSerif, 14.25F);
            Text = text;
            Width = width;
            Height = height;
            BackgroundImage = backgroundImageMouseUp;
            Image = buttonImage;
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs mevent) {
            // For example, the first press sets pressed to true, so the following mouse up keeps
            // the down image. The second press sets it to false, and its mouse up restores the up
            // image.
            if (KeepPressed)
                pressed = !pressed;
            BackgroundImage = backgroundImageMouseDown;
            Image = buttonImage;
            base.OnMouseDown(mevent);
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs mevent) {
            if (!pressed) {
                BackgroundImage = backgroundImageMouseUp;
                Image = buttonImage;
            }
            base.OnMouseUp(mevent);
        }

        #endregion Methods

        #region Disposable

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            SuspendLayout();
            ResumeLayout(false);
        }

        #endregion Component Designer generated code

        #endregion Disposable

        #region Properties

        public bool KeepPressed { get; set; }

        /// <summary>
        /// Write-only; the new image is shown at once and kept for later mouse events, which
        /// reassign it.
        /// </summary>
        public Image ButtonImage {
            set {
                buttonImage = value;
                Image = buttonImage;
            }
        }

        #endregion Properties
    }
}
