/*
 * A Label whose Text is looked up through Controller's resource strings. The key is ResourceName
 * when set and the control's Name otherwise, with the text set in code or the designer as the
 * fallback.
 */
namespace WifiManager.Components {
    using System.ComponentModel;
    using System.Windows.Forms;
    using System;

    public class CustomLabel : Label {
        #region Fields

        private IContainer components = null;
        private string resourceName;

        #endregion Fields

        #region Constructors

        public CustomLabel() {
            InitializeComponent();
        }

        #endregion Constructors

        #region Methods

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            components = new Container();
        }

        #endregion Methods

        #region Properties

        public override string Text {
            get {
                // GetResourceString returns the key itself when no entry exists, and an empty
                // string before resources are loaded; both cases fall back to base.Text. For
                // example, a label named lblTitle with no entry gets "lblTitle" back, which equals
                // Name, so base.Text is shown.
                string text = !String.IsNullOrEmpty(resourceName) ? Controller.GetResourceString(resourceName) : Controller.GetResourceString(Name);
                if (String.IsNullOrEmpty(text) || text == Name || text == resourceName)
                    text = base.Text;
                return text;
            }
            set {
                // Setting stores only the fallback; reading may still return a localized string.
                base.Text = value;
            }
        }

        [Category("Resource Properties")]
        [Description("Resource property name (optional)")]
        public string ResourceName {
            get {
                return resourceName;
            }
            set {
                resourceName = value;
            }
        }

        #endregion Properties
    }
}
