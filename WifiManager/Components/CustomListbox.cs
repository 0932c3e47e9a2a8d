/*
 * A ListBox that can hide its vertical scroll bar through the ShowScrollbar property, which starts
 * off.
 */
namespace WifiManager.Components {
    using System.ComponentModel;
    using System.Windows.Forms;

    public class CustomListbox : ListBox {
        private bool mShowScroll;

        protected override CreateParams CreateParams {
            get {
                CreateParams cp = base.CreateParams;
                if (!mShowScroll)
                    cp.Style = cp.Style & ~0x200000; // Turn off WS_VSCROLL
                return cp;
            }
        }

        public bool ShowScrollbar {
            get {
                return mShowScroll;
            }
            set {
                if (value == this.mShowScroll)
                    return;
                this.mShowScroll = value;
                // CreateParams is only read when the window handle is made, so the handle is
                // recreated for the change to take effect.
                if (this.Handle != System.IntPtr.Zero)
                    this.RecreateHandle();
            }
        }

        private IContainer components = null ;

        public CustomListbox() {
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            components = new Container();
        }
    }
}
