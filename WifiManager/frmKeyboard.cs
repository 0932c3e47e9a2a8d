/*
 * Shows a borderless on-screen keyboard dialog that edits one value described by the KeyboardSetup
 * given to SetLayout, which picks one of three views: numeric keys only, letters plus numbers, or
 * letters plus numbers with a pick list. Character keys go through Key_Click, which strips the
 * unit suffix, lets ValidateInput decide the new text, re-appends the unit and refilters the list.
 * Key panels are rebuilt from scratch whenever the alphabet, caps or symbol state changes. The
 * handlers share the stored setup, the caps and symbol flags and the first-keystroke flag. Result
 * turns the text back into a value, clamping numbers to the setup's range and possibly adding
 * typed text to the setup's list.
 */
namespace WifiManager
{
    #region Using

    using System;
    using System.Globalization;
    using System.Windows.Forms;
    using Classes;
    using Components;
    using Mivatix.Common;
    using Properties;
    #endregion

    public class frmKeyboard : Form
	{
        #region Members

        #region Constant

        private const int BORDER = 12;
        /// <summary>
        /// Horizontal gap between the two key panels that the Show methods place side by side.
        /// </summary>
        private const int SPACING = 8;

        #endregion

        /// <summary>
        /// Raised by Azerty_Click with the alphabet just selected, after the letter keys have been
        /// rebuilt.
        /// </summary>
        public event KeyboardTypeChangedHandler KeyboardTypeChanged;
	    /// <summary>
	    /// Setup stored by SetLayout; nearly every handler reads its type, unit, list or limits, so
	    /// SetLayout has to run before any key is used.
	    /// </summary>
	    private KeyboardSetup keyboardSetup;
	    private bool showSymbols;
	    private bool capsEnabled;
	    public bool UseSelvodexLayout { private get; set; }
        /// <summary>
        /// While true, the next numeric key replaces the text instead of appending, so a shown "0"
        /// or default value is overwritten by the first digit; Load and EmptyResult set it, and the
        /// first key, Back and Negative clear it.
        /// </summary>
        private bool firstKeyStroke = true;

        private System.ComponentModel.IContainer components = null;
        private Panel pnlMain;
        private Label lblComment;
        private FlowLayoutPanel flpNumeric1;
        private FlowLayoutPanel flpAlphabetic1;
        private MaskedTextBox txtInput;
        private FlowLayoutPanel flpNumeric2;
        private CustomListbox lstBox;
        private Panel pnlListBox;
        private FlowLayoutPanel flpAlphabetic2;
        private KeyboardButton kbtnItemDelete;
        private KeyboardButton kbtnBrowseDown;
        private KeyboardButton kbtnBrowseUp;

        #endregion

        public delegate void KeyboardTypeChangedHandler(KeyboardAlphabet Alphabet);

        #region Construction

        public frmKeyboard()
        {
            InitializeComponent();

            // The left numeric panel is not built here because its keys depend on the setup's type
            // and Negative flag; the Show methods build it after SetLayout has stored the setup.
            InitAlphabeticFlowPanel1();
			InitAlphabeticFlowPanel2();
			InitNumericFlowPanel2();
        }

        #endregion

        #region Private Methods

        private void frmKeyBoard_Load(object sender, EventArgs e)
        {
            if (UseSelvodexLayout)
                BackColor = System.Drawing.Color.Red;

            kbtnBrowseUp.ButtonImage = Properties.Resources._0052;
            kbtnBrowseDown.ButtonImage = Properties.Resources._0051;
            kbtnItemDelete.ButtonImage = Properties.Resources._0039;

		    // Reset on each load so the first key typed replaces the value that SetLayout put in
		    // the input.
		    firstKeyStroke = true;
		}

        private void kbtnBrowseUp_Click(object sender, EventArgs e)
        {
            // At the first item, or with nothing selected, the selection wraps to the last item;
            // on an empty list Count - 1 gives -1, which clears the selection.
            if (lstBox.SelectedIndex > 0)
                lstBox.SelectedIndex--;
            else
                lstBox.SelectedIndex = lstBox.Items.Count - 1;
        }

        private void kbtnBrowseDown_Click(object sender, EventArgs e)
        {
            // The count guard matters here because the wrap target 0 would be out of range on an
            // empty list; from the last item the selection wraps to the first.
            if (lstBox.Items.Count > 0)
                if (lstBox.SelectedIndex < lstBox.Items.Count - 1)
                    lstBox.SelectedIndex++;
                else
                    lstBox.SelectedIndex = 0;
        }

        private void kbtnItemDelete_Click(object sender, EventArgs e)
        {
            if (lstBox.SelectedIndex != -1)
            {
                // The item is also removed from the setup's own list, because FilterListBox
                // rebuilds from that list and would otherwise bring it back. Clearing the text
                // then makes the filter show the whole remaining list.
                keyboardSetup.List.Remove((string)lstBox.SelectedItem);
                lstBox.Items.Remove(lstBox.SelectedItem);

                txtInput.Text = "";
                FilterListBox();
            }
        }

        private void lstBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking an item copies it into the input; Result still prefers the selected item
            // itself over the text.
            if (lstBox.SelectedIndex != -1)
                txtInput.Text = (string)lstBox.SelectedItem;
        }

        private void Key_Click(object sender, EventArgs e)
        {
            // Strips the " unit" suffix so validation sees only the number; e.g. with unit "V" on
            // a later key, "12 V" becomes "12", key "3" makes "123", and FormatUnit gives back
            // "123 V".
            string correctedResult = (!string.IsNullOrEmpty(keyboardSetup.Unit)) ? txtInput.Text.Replace(string.Format(" {0}", keyboardSetup.Unit), "") : txtInput.Text;

            string key = ((KeyboardButton)sender).Text;
            txtInput.Text = FormatUnit(ValidateInput(correctedResult, key));

            FilterListBox();
        }

        private void Back_Click(object sender, EventArgs e)
        {
		    // Clearing the flag makes the next key append to what is left instead of replacing it.
		    firstKeyStroke = false;
			// The unit is removed before the last character is cut, so the backspace takes a digit
			// and not part of the unit; e.g. "5 V" becomes "5", then "", then "0" for numeric
			// types, shown as "0 V".
			if (!string.IsNullOrEmpty(keyboardSetup.Unit))
                txtInput.Text = txtInput.Text.Replace(keyboardSetup.Unit, "").Trim();
            if (txtInput.Text.Length > 0)
                txtInput.Text = txtInput.Text.Remove(txtInput.Text.Length - 1);
            if (keyboardSetup.Type != KeyboardType.AlphaNumeric && txtInput.Text.Length == 0)
                txtInput.Text = "0";
            if (!string.IsNullOrEmpty(keyboardSetup.Unit))
                txtInput.Text = FormatUnit(txtInput.Text.Trim());

            FilterListBox();
        }

        private void Negative_Click(object sender, EventArgs e)
        {
		    firstKeyStroke = false;
			if (!string.IsNullOrEmpty(keyboardSetup.Unit))
                txtInput.Text = txtInput.Text.Replace(keyboardSetup.Unit, "").Trim();
            // Toggles a leading minus: "7" becomes "-7" and "-7" becomes "7" again.
            if (txtInput.Text.Length > 0)
                txtInput.Text = (txtInput.Text.Substring(0, 1) == "-") ? txtInput.Text.Replace("-", "") : string.Format("-{0}", txtInput.Text);
            if (!string.IsNullOrEmpty(keyboardSetup.Unit))
                txtInput.Text = FormatUnit(txtInput.Text.Trim());
        }

        private void Delete_Click(object sender, EventArgs e)
        {
            // Resets to the empty or "0" value, re-arms first-keystroke replacement, then the
            // filter shows the full list.
            EmptyResult();
            FilterListBox();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void Azerty_Click(object sender, EventArgs e)
        {            
            // Cycles Azerty, Qwerty, Abc, then Russian when the setup allows it, and back to
            // Azerty; an alphabet outside these four is left as it is, yet the letters are rebuilt
            // and the event still fires.
            switch (keyboardSetup.Alphabet)
            {
                case KeyboardAlphabet.Azerty:
                    keyboardSetup.Alphabet = KeyboardAlphabet.Qwerty;
                    break;
                case KeyboardAlphabet.Qwerty:
                    keyboardSetup.Alphabet = KeyboardAlphabet.Abc;
                    break;
                case KeyboardAlphabet.Abc:
                    {
                        if (keyboardSetup.AllowRussian)
                            keyboardSetup.Alphabet = KeyboardAlphabet.Russian;
                        else
                            keyboardSetup.Alphabet = KeyboardAlphabet.Azerty;
                    }
                    break;
                case KeyboardAlphabet.Russian:
                    keyboardSetup.Alphabet = KeyboardAlphabet.Azerty;
                    break;
            }

            InitAlphabeticFlowPanel1();

            if (KeyboardTypeChanged != null)
                KeyboardTypeChanged(keyboardSetup.Alphabet);
        }

        private void Caps_Click(object sender, EventArgs e)
        {
            // Only the letter panel is rebuilt; GetLetterLayout reads this flag to pick upper or
            // lower case.
            capsEnabled = !capsEnabled;
            InitAlphabeticFlowPanel1();
        }

        private void Symbols_Click(object sender, EventArgs e)
        {
            // In GetLetterLayout symbols take precedence over the alphabet, with caps still
            // choosing upper or lower case accents.
            showSymbols = !showSymbols;
            InitAlphabeticFlowPanel1();
        }

        /// <summary>
        /// Rebuilds the letter keys from GetLetterLayout, where a multi-character entry carries a
        /// layout code in front of its key text.
        /// </summary>
        private void InitAlphabeticFlowPanel1()
        {
            DisposeKeys(flpAlphabetic1);
            flpAlphabetic1.Controls.Clear();

            string[] letters = GetLetterLayout();
            for (int i = 0; i < letters.Length; i++)
            {
                int margin = 0;
                bool isflowBreak = false;

                string text = letters[i];
                // Single-character entries are plain keys. "M" plus three digits sets a left
                // margin: "M050j" gives key "j" with margin 50. Any other multi-character entry
                // drops its first character and ends the row after that key: "Bq" gives key "q"
                // followed by a flow break. A key text therefore has to be one character long.
                if (text.Length > 1)
                {
                    if (text.StartsWith("M"))
                    {
                        margin = int.Parse(text.Substring(1, 3));
                        text = text.Substring(4);
                    }
                    else
                    {
                        isflowBreak = true;
                        text = text.Substring(1);
                    }
                }

                KeyboardButton btn;
                // Each letter key feeds its text through Key_Click, the same path digits take.
                flpAlphabetic1.Controls.Add(btn = new KeyboardButton(text, 50, 50, null) { Margin = new Padding(margin, 0, 0, 0) });
                btn.Click += new EventHandler(Key_Click);
                if (isflowBreak)
                {
                    flpAlphabetic1.SetFlowBreak(btn, true);
                }
            }
        }

        private void InitAlphabeticFlowPanel2()
        {
            DisposeKeys(flpAlphabetic2);
            flpAlphabetic2.Controls.Clear();

            // The function row order is fixed: alphabet switch, caps, symbols, space, clear,
            // backspace, cancel, OK; only the space key sends text through Key_Click.
            KeyboardButton kbtnAZERTY_QWERTY = new KeyboardButton(string.Empty, 50, 50, "0033.png");
            kbtnAZERTY_QWERTY.Click += new EventHandler(Azerty_Click);
            flpAlphabetic2.Controls.Add(kbtnAZERTY_QWERTY);

            KeyboardButton kbtnBigSmall = new KeyboardButton(string.Empty, 50, 50, "0052.png");
            kbtnBigSmall.KeepPressed = true;
            kbtnBigSmall.Click += new EventHandler(Caps_Click);
            flpAlphabetic2.Controls.Add(kbtnBigSmall);

            KeyboardButton kbtnSpecial = new KeyboardButton(string.Empty, 50, 50, "0036.png");
            kbtnSpecial.KeepPressed = true;
            kbtnSpecial.Click += new EventHandler(Symbols_Click);
            flpAlphabetic2.Controls.Add(kbtnSpecial);

            KeyboardButton kbtnSpace = new KeyboardButton(" ", 150, 50, null);
            kbtnSpace.Click += new EventHandler(Key_Click);
            flpAlphabetic2.Controls.Add(kbtnSpace);

            KeyboardButton kbtnDelete = new KeyboardButton(string.Empty, 50, 50, "0034.png");
            kbtnDelete.Click += new EventHandler(Delete_Click);
            flpAlphabetic2.Controls.Add(kbtnDelete);

            KeyboardButton kbtnBack = new KeyboardButton(string.Empty, 50, 50, "0049.png");
            kbtnBack.Click += new EventHandler(Back_Click);
            flpAlphabetic2.Controls.Add(kbtnBack);

            KeyboardButton kbtnCancel = new KeyboardButton(string.Empty, 50, 50, "pCancel.png");
            kbtnCancel.Click += new EventHandler(Cancel_Click);
            flpAlphabetic2.Controls.Add(kbtnCancel);

            KeyboardButton kbtnOk = new KeyboardButton(string.Empty, 50, 50, "pConfirm.png");
            kbtnOk.Click += new EventHandler(OKButton_Click);
            flpAlphabetic2.Controls.Add(kbtnOk);
		}

        private void InitNumericFlowPanel1()
        {
            DisposeKeys(flpNumeric1);
            flpNumeric1.Controls.Clear();

            // Digits are added from 9 down to 1 into a panel whose flow direction is right to
            // left.
            for (int i = 9; i > 0; i--)
            {
                KeyboardButton kbtnCijfer = new KeyboardButton(i.ToString(), 50, 50, null);
                kbtnCijfer.Click += new EventHandler(Key_Click);
                flpNumeric1.Controls.Add(kbtnCijfer);
            }
            if (keyboardSetup.Type != KeyboardType.Numeric)
            {
                KeyboardButton kbtnKomma = new KeyboardButton(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, 50, 50, null);
                kbtnKomma.Click += new EventHandler(Key_Click);
                flpNumeric1.Controls.Add(kbtnKomma);
            }

            KeyboardButton kbtnZero = new KeyboardButton("0", 50, 50, null);
            kbtnZero.Click += new EventHandler(Key_Click);
            flpNumeric1.Controls.Add(kbtnZero);

            // The sign key appears only when the setup allows negative values.
            if (keyboardSetup.Negative)
            {
                KeyboardButton kbtnNegative = new KeyboardButton(string.Empty, 50, 50, "0035.png");
                kbtnNegative.Click += new EventHandler(Negative_Click);
                flpNumeric1.Controls.Add(kbtnNegative);
            }
		}

        private void InitNumericFlowPanel2()
        {
            DisposeKeys(flpNumeric2);
            flpNumeric2.Controls.Clear();

            // Right-hand column flowing bottom up, shown only in the numeric-only view.
            KeyboardButton kbtnOk = new KeyboardButton(string.Empty, 50, 50, "pConfirm.png");
            kbtnOk.Click += new EventHandler(OKButton_Click);
            flpNumeric2.Controls.Add(kbtnOk);

            KeyboardButton kbtnCancel = new KeyboardButton(string.Empty, 50, 50, "pCancel.png");
            kbtnCancel.Click += new EventHandler(Cancel_Click);
            flpNumeric2.Controls.Add(kbtnCancel);

            KeyboardButton kbtnDelete = new KeyboardButton(string.Empty, 50, 50, "0034.png");
            kbtnDelete.Click += new EventHandler(Delete_Click);
            flpNumeric2.Controls.Add(kbtnDelete);

            KeyboardButton kbtnBackspace = new KeyboardButton(string.Empty, 50, 50, "0049.png");
            kbtnBackspace.Click += new EventHandler(Back_Click);
            flpNumeric2.Controls.Add(kbtnBackspace);
        }

        /// <summary>
        /// Releases the keys of a panel before it is rebuilt; disposing a key also removes it.
        /// </summary>
        private static void DisposeKeys(Control panel)
        {
            // Counting down keeps the remaining indexes valid as each disposed key leaves the
            // collection.
            for (int i = panel.Controls.Count - 1; i >= 0; i--)
                panel.Controls[i].Dispose();
        }

        private string FormatUnit(string value)
        {
            // Appends the unit after a space, e.g. "12" with unit "V" becomes "12 V"; without a
            // unit the value is returned unchanged.
            return (!string.IsNullOrEmpty(keyboardSetup.Unit)) ? string.Format("{0} {1}", value, keyboardSetup.Unit) : value;
        }

        private string[] GetLetterLayout()
        {
            // Symbol mode ignores the alphabet, and caps only changes the accented letters;
            // entries use the prefix codes read by InitAlphabeticFlowPanel1.
            if (showSymbols)
            {
                return (!capsEnabled) ?
                    new[] { "M025@","=","/","*","+","-","_","(","B)","M050é","è","á","à","ó","ò","ú","Bù","M025,",".",";","?","!","%","$","€","#" } :
                    new[] { "M025@","=","/","*","+","-","_","(","B)","M050É","È","Á","À","Ó","Ò","Ú","BÙ","M025,",".",";","?","!","%","$","€","#" };
            }

            if (!capsEnabled)
            {
                // The default branch serves Abc and any other alphabet value; Russian uses the
                // same uppercase letters whether caps is on or off.
                switch (keyboardSetup.Alphabet)
                {
                    default:       // de gewone
						return new[] { "M025a", "b", "c", "d", "e", "f", "g", "h", "Bi", "M050j", "k", "l", "m", "n", "o", "p", "Bq", "M025r", "s", "t", "u", "v", "w", "x", "y", "z" };
                    case KeyboardAlphabet.Azerty:           // azerty
                        return new[] { "a", "z", "e", "r", "t", "y", "u", "i", "o", "Bp", "M025q", "s", "d", "f", "g", "h", "j", "k", "l", "Bm", "M050w", "x", "c", "v", "b", "n" };
                    case KeyboardAlphabet.Qwerty:           // qwerty
                        return new[] { "q", "w", "e", "r", "t", "y", "u", "i", "o", "Bp", "M025a", "s", "d", "f", "g", "h", "j", "k", "Bl", "M050z", "x", "c", "v", "b", "n", "m" };
                    case KeyboardAlphabet.Russian:          // Russisch
                        return new[] { "Й", "Ц", "У", "К", "Е", "Н", "Г", "Ш", "Щ", "BЗ", "M015Х", "Ф", "Ы", "В", "А", "П", "Р", "О", "Л", "BД", "M000Ж", "Э", "Я", "Ч", "С", "М", "И", "Т", "Б", "Ю" };
                }
            }
            else
            {
                switch (keyboardSetup.Alphabet)
                {
                    default:       // de gewone
                        return new[] { "M025A", "B", "C", "D", "E", "F", "G", "H", "BI", "M050J", "K", "L", "M", "N", "O", "P", "BQ", "M025R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
                    case KeyboardAlphabet.Azerty:           // azerty
                        return new[] { "A", "Z", "E", "R", "T", "Y", "U", "I", "O", "BP", "M025Q", "S", "D", "F", "G", "H", "J", "K", "L", "BM", "M050W", "X", "C", "V", "B", "N" };
                    case KeyboardAlphabet.Qwerty:           // qwerty
                        return new[] { "Q", "W", "E", "R", "T", "Y", "U", "I", "O", "BP", "M025A", "S", "D", "F", "G", "H", "J", "K", "BL", "M050Z", "X", "C", "V", "B", "N", "M" };
                    case KeyboardAlphabet.Russian:          // Russisch
                        return new[] { "Й", "Ц", "У", "К", "Е", "Н", "Г", "Ш", "Щ", "BЗ", "M015Х", "Ф", "Ы", "В", "А", "П", "Р", "О", "Л", "BД", "M000Ж", "Э", "Я", "Ч", "С", "М", "И", "Т", "Б", "Ю" };
                }
            }
        }

        /// <summary>
        /// Decides the new text for a key; returning oldInput rejects the key and leaves the text
        /// unchanged.
        /// </summary>
        private string ValidateInput(string oldInput, string newInput)
        {
            // Every key restores the normal colour after Result has shown a clamped value in red.
            HighlightInput(false);

            string result;
            // Free text is simply appended, with no numeric checks.
            if (keyboardSetup.Type == KeyboardType.AlphaNumeric)
                return string.Format("{0}{1}", oldInput, newInput);

			// On the first key the old value is discarded, except for "-", which is put in front
			// of it; later keys append, and "-" is still put in front.
			if (firstKeyStroke)
			{
				result = (newInput != "-") ? newInput : string.Format("{0}{1}", newInput, oldInput);
				firstKeyStroke = false;
			}
			else
			{
				result = (newInput != "-") ? string.Format("{0}{1}", oldInput, newInput) : string.Format("{0}{1}", newInput, oldInput);
			}


            // A separator typed on its own becomes "0" plus the separator, e.g. "." gives "0.".
            if (result == CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)
                return string.Format("0{0}", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

            char sep = Convert.ToChar(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            // A second separator splits into three parts, e.g. "1.2." gives "1", "2" and "", so
            // the key is rejected.
            if (result.Split(sep).Length > 2)
                return oldInput;

            // Rejects digits beyond the allowed decimals: with Decimals 2, "3.14" plus "1" gives
            // the fraction "141", longer than 2, so "3.14" is kept.
            if ((result.IndexOf(sep) > 0) && result.Split(sep)[1].Length > keyboardSetup.Decimals)
                return oldInput;

            return result;
		}

        private void HighlightInput(bool highlight)
        {
            // Red marks a value that Result replaced by a limit of the setup's range; DarkOrange
            // is the normal text colour.
            txtInput.ForeColor = (highlight) ? System.Drawing.Color.Red : System.Drawing.Color.DarkOrange;
        }

        private void EmptyResult()
        {
		    firstKeyStroke = true;
            // Numeric types restart at "0" plus unit, e.g. "0 V", and because the flag is set the
            // next digit replaces that "0".
            txtInput.Text = (keyboardSetup.Type == KeyboardType.AlphaNumeric) ? "" : FormatUnit("0");
        }

        private void FilterListBox()
        {
            if (keyboardSetup.List != null)
            {
                // Matching is a case-insensitive prefix test, so "ab" keeps "Abbey" but not "Cab";
                // an empty text lists everything, and the box is refilled from the setup's list
                // each time.
                if (!string.IsNullOrEmpty(txtInput.Text))
                {
                    lstBox.Items.Clear();
                    foreach (string s in keyboardSetup.List)
                    {
                        if (s.ToUpper().StartsWith(txtInput.Text.ToUpper()))
                            lstBox.Items.Add(s);
                    }
                }
                else
                {
                    lstBox.Items.Clear();
                    foreach (string s in keyboardSetup.List)
                        lstBox.Items.Add(s);
                }
            }
        }

        private void ShowNumericKeyboard()
        {
            // With the panel widths set in InitializeComponent this gives 40 + 154 + 8 + 50 = 252
            // pixels, and the right column is placed SPACING pixels past the digits.
            this.Width = 40 + flpNumeric1.Width + SPACING + flpNumeric2.Width;
            this.Height = 330;

            pnlListBox.Visible = false;
            flpAlphabetic1.Visible = false;
            flpAlphabetic2.Visible = false;
            flpNumeric1.Visible = true;
            flpNumeric2.Visible = true;

            flpNumeric1.Left = 8;
            flpNumeric2.Left = flpNumeric1.Left + flpNumeric1.Width + SPACING;

            InitNumericFlowPanel1();
        }

        private void ShowDefaultKeyboard()
        {
            this.Width = 40 + flpAlphabetic1.Width + SPACING + flpNumeric1.Width;
            this.Height = 330;

            pnlListBox.Visible = false;
            flpAlphabetic1.Visible = true;
            flpAlphabetic2.Visible = true;
            flpNumeric1.Visible = true;
            flpNumeric2.Visible = false;

            // The number pad starts at the letter panel's right edge; the width works out to 40 +
            // 540 + 8 + 154 = 742 with the initial panel widths.
            flpNumeric1.Left = flpAlphabetic1.Left + flpAlphabetic1.Width;

            InitAlphabeticFlowPanel1();
            InitNumericFlowPanel1();
        }

        private void ShowFullSizeKeyboard()
        {
            this.Width = 40 + flpAlphabetic1.Width + SPACING + flpNumeric1.Width;
            // The taller view shows the list panel between the input and the keys; SetLayout uses
            // it whenever the setup has a list, whatever the keyboard type.
            this.Height = 520;

            pnlListBox.Visible = true;
            flpAlphabetic1.Visible = true;
            flpAlphabetic2.Visible = true;
            flpNumeric1.Visible = true;
            flpNumeric2.Visible = false;

            flpNumeric1.Left = flpAlphabetic1.Left + flpAlphabetic1.Width;

            InitNumericFlowPanel1();
        }
        #endregion

        #region Public Methods

	    /// <summary>
	    /// Applies a setup and picks the view; the key handlers, Default and Result all read the
	    /// setup stored here.
	    /// </summary>
	    public void SetLayout(KeyboardSetup setup)
        {
            keyboardSetup = setup;

            // Leaving symbols on would show symbol keys for the new setup, so the flag is reset
            // and both letter panels are rebuilt.
            if (showSymbols)
            {
                showSymbols = false;
                InitAlphabeticFlowPanel1();
                InitAlphabeticFlowPanel2();
            }

            lblComment.Text = keyboardSetup.Comment;
            // A default value is shown as its ToString text plus unit; otherwise EmptyResult
            // supplies "" or "0".
            if (keyboardSetup.DefaultValue != null)
            {
                txtInput.Text = FormatUnit(keyboardSetup.DefaultValue.ToString());
            }
            else
            {
                EmptyResult();
            }

            // A value of zero or less leaves the input's current MaxLength.
            if (keyboardSetup.AllowedCharacters > 0)
                txtInput.MaxLength = keyboardSetup.AllowedCharacters;

            // Create the list...
            bool showList = false;
            if (keyboardSetup.List != null)
            {
                lstBox.Items.Clear();
                foreach (string s in keyboardSetup.List)
                {
                    lstBox.Items.Add(s);
                }
                // Setting Sorted sorts the loaded items and keeps later filtered refills in order.
                lstBox.Sorted = true;
                showList = true;
            }

            if (showList)
            {
                ShowFullSizeKeyboard();
            }
            else
            {
                if (keyboardSetup.Type == KeyboardType.AlphaNumeric)
                    ShowDefaultKeyboard();
                else
                    ShowNumericKeyboard();
            }
        }

        public object Result
        {
            get
            {
                // Without a list, alphanumeric text is returned trimmed and numeric text is parsed
                // and clamped; with a list, the selected item or the typed text is returned.
                if (keyboardSetup.List == null)
                {
                    if (keyboardSetup.Type == KeyboardType.AlphaNumeric)
                    {
                        return txtInput.Text.Trim();
                    }

                    // Text that is only the unit suffix yields null.
                    if (txtInput.Text == string.Format(" {0}", keyboardSetup.Unit))
                        return null;

                    // The unit is stripped and the number parsed with the current culture,
                    // matching the separator key.
                    double result = (!string.IsNullOrEmpty(keyboardSetup.Unit)) ? Convert.ToDouble(txtInput.Text.Replace(keyboardSetup.Unit, "").Trim()) : Convert.ToDouble(txtInput.Text.Trim());

                    // An out-of-range value is replaced by the setup's limit and the input turns
                    // red; e.g. Maximum 100 and "150 V" return Maximum, not 150.
                    if (Convert.ToDouble(result) > Convert.ToDouble(keyboardSetup.Maximum))
                    {
                        HighlightInput(true);
                        return keyboardSetup.Maximum;
                    }

                    if (Convert.ToDouble(result) < Convert.ToDouble(keyboardSetup.Minimum))
                    {
                        HighlightInput(true);
                        return keyboardSetup.Minimum;
                    }
                    return result;
                }
                
                // A selected list item wins over the typed text.
                if (lstBox.Items.Count > 0 && lstBox.SelectedItem != null)
                {
                    return lstBox.SelectedItem;
                }

                string value = txtInput.Text.Trim();
                // When modification is allowed, new text joins the setup's list; the Contains
                // check keeps repeated reads from adding it twice.
                if (keyboardSetup.AllowListModification && !keyboardSetup.List.Contains(value))
                    keyboardSetup.List.Add(value);

                return value;
            }
        }

        public object Default
        {
            get
            {
                // Returns the setup's default value as given, not what was typed.
                return keyboardSetup.DefaultValue;
            }
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places the fixed controls; the key panels stay empty here and are filled by
        /// the Init methods, SetLayout replaces the "Input" and "Comment" texts, and the "TEST"
        /// item is cleared there when the setup has a list.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmKeyboard));
            this.pnlMain = new Panel();
            this.pnlListBox = new Panel();
            this.flpNumeric2 = new FlowLayoutPanel();
            this.txtInput = new MaskedTextBox();
            this.flpNumeric1 = new FlowLayoutPanel();
            this.flpAlphabetic2 = new FlowLayoutPanel();
            this.flpAlphabetic1 = new FlowLayoutPanel();
            this.lblComment = new Label();
            this.kbtnBrowseDown = new KeyboardButton();
            this.kbtnBrowseUp = new KeyboardButton();
            this.kbtnItemDelete = new KeyboardButton();
            this.lstBox = new CustomListbox();
            this.pnlMain.SuspendLayout();
            this.pnlListBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlMain.BackColor = System.Drawing.Color.Black;
            this.pnlMain.Controls.Add(this.pnlListBox);
            this.pnlMain.Controls.Add(this.flpNumeric2);
            this.pnlMain.Controls.Add(this.txtInput);
            this.pnlMain.Controls.Add(this.flpNumeric1);
            this.pnlMain.Controls.Add(this.flpAlphabetic2);
            this.pnlMain.Controls.Add(this.flpAlphabetic1);
            this.pnlMain.Controls.Add(this.lblComment);
            this.pnlMain.Location = new System.Drawing.Point(12, 12);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(770, 496);
            this.pnlMain.TabIndex = 0;
            // 
            // pnlListBox
            // 
            this.pnlListBox.Controls.Add(this.kbtnBrowseDown);
            this.pnlListBox.Controls.Add(this.kbtnBrowseUp);
            this.pnlListBox.Controls.Add(this.kbtnItemDelete);
            this.pnlListBox.Controls.Add(this.lstBox);
            this.pnlListBox.Location = new System.Drawing.Point(8, 103);
            this.pnlListBox.Name = "pnlListBox";
            this.pnlListBox.Size = new System.Drawing.Size(700, 184);
            this.pnlListBox.TabIndex = 9;
            // 
            // flpNumeric2
            // 
            this.flpNumeric2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.flpNumeric2.FlowDirection = FlowDirection.BottomUp;
            this.flpNumeric2.Location = new System.Drawing.Point(712, 292);
            this.flpNumeric2.Name = "flpNumeric2";
            this.flpNumeric2.Size = new System.Drawing.Size(50, 200);
            this.flpNumeric2.TabIndex = 5;
            // 
            // txtInput
            // 
            this.txtInput.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtInput.BackColor = System.Drawing.Color.Black;
            this.txtInput.BorderStyle = BorderStyle.None;
            this.txtInput.Font = new System.Drawing.Font("Trebuchet MS", 18F, System.Drawing.FontStyle.Bold);
            this.txtInput.ForeColor = System.Drawing.Color.DarkOrange;
            this.txtInput.Location = new System.Drawing.Point(7, 67);
            this.txtInput.Name = "txtInput";
            this.txtInput.Size = new System.Drawing.Size(755, 28);
            this.txtInput.TabIndex = 5;
            this.txtInput.Text = "Input";
            this.txtInput.TextAlign = HorizontalAlignment.Center;
            // 
            // flpNumeric1
            // 
            this.flpNumeric1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.flpNumeric1.FlowDirection = FlowDirection.RightToLeft;
            this.flpNumeric1.Location = new System.Drawing.Point(554, 292);
            this.flpNumeric1.Name = "flpNumeric1";
            this.flpNumeric1.Size = new System.Drawing.Size(154, 200);
            this.flpNumeric1.TabIndex = 4;
            // 
            // flpAlphabetic2
            // 
            this.flpAlphabetic2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.flpAlphabetic2.Location = new System.Drawing.Point(8, 442);
            this.flpAlphabetic2.Name = "flpAlphabetic2";
            this.flpAlphabetic2.Size = new System.Drawing.Size(540, 50);
            this.flpAlphabetic2.TabIndex = 3;
            // 
            // flpAlphabetic1
            // 
            this.flpAlphabetic1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.flpAlphabetic1.Location = new System.Drawing.Point(8, 292);
            this.flpAlphabetic1.Name = "flpAlphabetic1";
            this.flpAlphabetic1.Size = new System.Drawing.Size(540, 150);
            this.flpAlphabetic1.TabIndex = 3;
            // 
            // lblComment
            // 
            this.lblComment.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblComment.Font = new System.Drawing.Font("Trebuchet MS", 18F, System.Drawing.FontStyle.Bold);
            this.lblComment.ForeColor = System.Drawing.Color.White;
            this.lblComment.Location = new System.Drawing.Point(7, 5);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new System.Drawing.Size(755, 61);
            this.lblComment.TabIndex = 0;
            this.lblComment.Text = "Comment";
            this.lblComment.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // kbtnBrowseDown
            // 
            this.kbtnBrowseDown.BackColor = System.Drawing.Color.Black;
            this.kbtnBrowseDown.BackgroundImage = (System.Drawing.Image)resources.GetObject("kbtnBrowseDown.BackgroundImage");
            this.kbtnBrowseDown.FlatAppearance.BorderSize = 0;
            this.kbtnBrowseDown.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Black;
            this.kbtnBrowseDown.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Black;
            this.kbtnBrowseDown.FlatStyle = FlatStyle.Flat;
            this.kbtnBrowseDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.kbtnBrowseDown.ForeColor = System.Drawing.Color.DarkOrange;
            this.kbtnBrowseDown.KeepPressed = false;
            this.kbtnBrowseDown.Location = new System.Drawing.Point(650, 120);
            this.kbtnBrowseDown.Margin = new Padding(0);
            this.kbtnBrowseDown.Name = "kbtnBrowseDown";
            this.kbtnBrowseDown.Size = new System.Drawing.Size(50, 50);
            this.kbtnBrowseDown.TabIndex = 7;
            this.kbtnBrowseDown.UseVisualStyleBackColor = false;
            this.kbtnBrowseDown.Click += new EventHandler(this.kbtnBrowseDown_Click);
            // 
            // kbtnBrowseUp
            // 
            this.kbtnBrowseUp.BackColor = System.Drawing.Color.Black;
            this.kbtnBrowseUp.BackgroundImage = (System.Drawing.Image)resources.GetObject("kbtnBrowseUp.BackgroundImage");
            this.kbtnBrowseUp.FlatAppearance.BorderSize = 0;
            this.kbtnBrowseUp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Black;
            this.kbtnBrowseUp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Black;
            this.kbtnBrowseUp.FlatStyle = FlatStyle.Flat;
            this.kbtnBrowseUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.kbtnBrowseUp.ForeColor = System.Drawing.Color.DarkOrange;
            this.kbtnBrowseUp.KeepPressed = false;
            this.kbtnBrowseUp.Location = new System.Drawing.Point(650, 6);
            this.kbtnBrowseUp.Margin = new Padding(0);
            this.kbtnBrowseUp.Name = "kbtnBrowseUp";
            this.kbtnBrowseUp.Size = new System.Drawing.Size(50, 50);
            this.kbtnBrowseUp.TabIndex = 7;
            this.kbtnBrowseUp.UseVisualStyleBackColor = false;
            this.kbtnBrowseUp.Click += new EventHandler(this.kbtnBrowseUp_Click);
            // 
            // kbtnItemDelete
            // 
            this.kbtnItemDelete.BackColor = System.Drawing.Color.Black;
            this.kbtnItemDelete.BackgroundImage = (System.Drawing.Image)resources.GetObject("kbtnItemDelete.BackgroundImage");
            this.kbtnItemDelete.FlatAppearance.BorderSize = 0;
            this.kbtnItemDelete.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Black;
            this.kbtnItemDelete.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Black;
            this.kbtnItemDelete.FlatStyle = FlatStyle.Flat;
            this.kbtnItemDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.kbtnItemDelete.ForeColor = System.Drawing.Color.DarkOrange;
            this.kbtnItemDelete.KeepPressed = false;
            this.kbtnItemDelete.Location = new System.Drawing.Point(4, 62);
            this.kbtnItemDelete.Margin = new Padding(0);
            this.kbtnItemDelete.Name = "kbtnItemDelete";
            this.kbtnItemDelete.Size = new System.Drawing.Size(50, 50);
            this.kbtnItemDelete.TabIndex = 7;
            this.kbtnItemDelete.UseVisualStyleBackColor = false;
            this.kbtnItemDelete.Click += new EventHandler(this.kbtnItemDelete_Click);
            // 
            // lstBox
            // 
            this.lstBox.BackColor = System.Drawing.Color.White;
            this.lstBox.BorderStyle = BorderStyle.FixedSingle;
            this.lstBox.Font = new System.Drawing.Font("Trebuchet MS", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstBox.ForeColor = System.Drawing.Color.Black;
            this.lstBox.FormattingEnabled = true;
            this.lstBox.ItemHeight = 27;
            this.lstBox.Items.AddRange(new object[] { "TEST" });
            this.lstBox.Location = new System.Drawing.Point(68, 6);
            this.lstBox.Name = "lstBox";
            this.lstBox.ShowScrollbar = false;
            this.lstBox.Size = new System.Drawing.Size(566, 164);
            this.lstBox.TabIndex = 6;
            this.lstBox.SelectedIndexChanged += new EventHandler(this.lstBox_SelectedIndexChanged);
            // 
            // frmKeyboard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Orange;
            this.ClientSize = new System.Drawing.Size(794, 520);
            this.ControlBox = false;
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmKeyboard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.frmKeyBoard_Load);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.pnlListBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
