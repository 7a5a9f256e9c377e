// Stand-in for DevExpress WinForms, written for this project (only the members the program uses):
// DevExpress.XtraEditors — the forms, panel, label, button and editors, each a plain WinForms control
// (TextEdit a TextBox, ComboBoxEdit a drop-down list, CheckEdit / ToggleSwitch check boxes, ...).

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation
    {
        MiddleCenter
    }

    public enum ImageAlignToText
    {
        LeftCenter
    }

    public enum LabelAutoSizeMode
    {
        Default,
        None
    }

    /// <summary>
    /// Every style other than NoBorder and Default becomes a single-line border, so DevExpress
    /// styles such as Style3D, Flat or Simple all look alike here.
    /// </summary>
    internal static class BorderMap
    {
        public static BorderStyle ToWinForms(BorderStyles style, BorderStyle whenDefault)
        {
            return style == BorderStyles.NoBorder ? BorderStyle.None
                : style == BorderStyles.Default ? whenDefault
                : BorderStyle.FixedSingle;
        }
    }

    public class XtraForm : Form
    {
    }

    public class XtraUserControl : UserControl
    {
        public XtraUserControl()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => Appearance.Apply(this);
        }

        public AppearanceObject Appearance { get; private set; }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles borderStyle = BorderStyles.Default;

        public PanelControl()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => Appearance.Apply(this);
            base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        public AppearanceObject Appearance { get; private set; }

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                base.BorderStyle = BorderMap.ToWinForms(value, System.Windows.Forms.BorderStyle.FixedSingle);
            }
        }

        /// <summary>
        /// With AutoSize the panel grows to fit its children but never shrinks below its size (the
        /// designer's size), also where Mono would leave out children anchored right or bottom.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            Size preferred = base.GetPreferredSize(proposedSize);
            if (!AutoSize)
            {
                return preferred;
            }
            int width = Math.Max(preferred.Width, Width);
            int height = Math.Max(preferred.Height, Height);
            foreach (Control child in Controls)
            {
                if (child.Visible && child.Dock == DockStyle.None)
                {
                    width = Math.Max(width, child.Right + Padding.Right);
                    height = Math.Max(height, child.Bottom + Padding.Bottom);
                }
            }
            return new Size(width, height);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>
    /// A Label. With AllowHtmlString, &lt;br&gt; becomes a new line and other tags are dropped;
    /// Text then reads back the displayed (plain) text.
    /// </summary>
    public class LabelControl : Label
    {
        private bool allowHtmlString;
        private string rawText = string.Empty;
        private LabelAutoSizeMode autoSizeMode = LabelAutoSizeMode.Default;

        public LabelControl()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => ApplyAppearance();
            AutoSize = true;
        }

        public AppearanceObject Appearance { get; private set; }

        public bool AllowHtmlString
        {
            get { return allowHtmlString; }
            set { allowHtmlString = value; Text = rawText; }
        }

        /// <summary>None keeps the designer's size; every other mode sizes the label to its text.</summary>
        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set { autoSizeMode = value; AutoSize = value != LabelAutoSizeMode.None; }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                rawText = value ?? string.Empty;
                base.Text = allowHtmlString ? HtmlText.ToPlain(rawText) : rawText;
            }
        }

        private void ApplyAppearance()
        {
            Appearance.Apply(this);
            if (Appearance.Options.UseTextOptions)
            {
                TextAlign = Appearance.TextOptions.ToContentAlignment(ContentAlignment.TopLeft);
            }
        }

        /// <summary>Mono draws no text in a label not taller than one line of its font.</summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, AutoSize ? height : Math.Max(height, Font.Height + 2), specified);
        }
    }

    /// <summary>The image is always drawn before the text; the placement settings are kept only.</summary>
    public class SimpleButtonImageOptions : ImageOptions
    {
        public ImageAlignToText ImageToTextAlignment { get; set; }

        public int ImageToTextIndent { get; set; }

        public ImageLocation Location { get; set; }
    }

    /// <summary>A Button; ImageOptions.Image is shown beside the text.</summary>
    public class SimpleButton : Button
    {
        private BorderStyles buttonStyle = BorderStyles.Default;

        public SimpleButton()
        {
            Appearance = new AppearanceObject();
            AppearanceHovered = new AppearanceObject();
            AppearancePressed = new AppearanceObject();
            ImageOptions = new SimpleButtonImageOptions();
            Appearance.Changed += (s, e) => ApplyLook();
            ImageOptions.Changed += (s, e) => ApplyLook();
            UseVisualStyleBackColor = true;
        }

        public AppearanceObject Appearance { get; private set; }

        /// <summary>Kept only.</summary>
        public AppearanceObject AppearanceHovered { get; private set; }

        /// <summary>Kept only.</summary>
        public AppearanceObject AppearancePressed { get; private set; }

        public SimpleButtonImageOptions ImageOptions { get; private set; }

        /// <summary>Kept only; the designers' button texts hold no tags.</summary>
        public DefaultBoolean AllowHtmlDraw { get; set; }

        public BorderStyles ButtonStyle
        {
            get { return buttonStyle; }
            set
            {
                buttonStyle = value;
                // Any style but Default gives a flat WinForms button with a fixed gray border, in
                // place of the look DevExpress draws for each button style.
                FlatStyle = value == BorderStyles.Default ? FlatStyle.Standard : FlatStyle.Flat;
                if (FlatStyle == FlatStyle.Flat)
                {
                    FlatAppearance.BorderColor = Color.FromArgb(171, 171, 171);
                }
            }
        }

        /// <summary>Raises Click when the button is enabled, also while its form is hidden.</summary>
        public new void PerformClick()
        {
            if (Enabled)
            {
                OnClick(EventArgs.Empty);
            }
        }

        private void ApplyLook()
        {
            Appearance.Apply(this);
            if (Appearance.Options.UseTextOptions)
            {
                TextAlign = Appearance.TextOptions.ToContentAlignment(ContentAlignment.MiddleCenter);
            }

            Image image = ImageOptions.Image;
            if (!ReferenceEquals(Image, image))
            {
                Image = image;
            }
            if (image != null)
            {
                TextImageRelation = TextImageRelation.ImageBeforeText;
                ImageAlign = TextAlign;
            }
        }
    }

    /// <summary>A TextBox; EditValue is its text.</summary>
    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            Properties = new RepositoryItemTextEdit();
            Properties.Changed += (s, e) => ApplyProperties();
        }

        public RepositoryItemTextEdit Properties { get; private set; }

        /// <summary>
        /// The getter reads back Text, so EditValue here is never null and a number set into it
        /// comes back as its string; a DevExpress TextEdit keeps the object that was set, null
        /// included.
        /// </summary>
        public object EditValue
        {
            get { return Text; }
            set { Text = value == null ? string.Empty : Convert.ToString(value); }
        }

        public event EventHandler EditValueChanged;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            EditValueChanged?.Invoke(this, e);
        }

        private void ApplyProperties()
        {
            Properties.Appearance.Apply(this);
            AutoSize = Properties.AutoHeight;
            BorderStyle = BorderMap.ToWinForms(Properties.BorderStyle, BorderStyle.Fixed3D);
            if (PasswordChar != Properties.PasswordChar)
            {
                PasswordChar = Properties.PasswordChar;
            }
        }
    }

    /// <summary>
    /// A drop-down list. Properties.Items holds any objects (shown by ToString); Properties.SelectedIndexChanged
    /// is raised, with this editor as sender, when the selection changes.
    /// </summary>
    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit()
        {
            // The user can only pick from the list here, whereas a DevExpress ComboBoxEdit lets
            // the user type free text unless its TextEditStyle says otherwise.
            DropDownStyle = ComboBoxStyle.DropDownList;
            Properties = new RepositoryItemComboBox(this);
            Properties.Changed += (s, e) => ApplyProperties();
        }

        public RepositoryItemComboBox Properties { get; private set; }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            Properties.RaiseSelectedIndexChanged(e);
        }

        private void ApplyProperties()
        {
            Properties.Appearance.Apply(this);
            if (Properties.AppearanceDropDown.Options.UseFont && Properties.AppearanceDropDown.Font != null)
            {
                Font = Properties.AppearanceDropDown.Font;
            }
            // Only BorderStyles.Simple changes the look here; every other border style of the
            // properties leaves the WinForms default border.
            if (Properties.BorderStyle == BorderStyles.Simple)
            {
                FlatStyle = FlatStyle.Flat;
            }
        }
    }

    /// <summary>A CheckBox whose text is Properties.Caption.</summary>
    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties = new RepositoryItemCheckEdit();
            Properties.Changed += (s, e) => ApplyProperties();
        }

        public RepositoryItemCheckEdit Properties { get; private set; }

        private void ApplyProperties()
        {
            Properties.Appearance.Apply(this);
            if (Text != Properties.Caption)
            {
                Text = Properties.Caption;
            }
        }
    }

    /// <summary>A CheckBox: IsOn is Checked; the text is Properties.OnText or OffText.</summary>
    public class ToggleSwitch : CheckBox
    {
        public ToggleSwitch()
        {
            Properties = new RepositoryItemToggleSwitch();
            Properties.Changed += (s, e) => ApplyProperties();
            ApplyProperties();
        }

        public RepositoryItemToggleSwitch Properties { get; private set; }

        public bool IsOn
        {
            get { return Checked; }
            set { Checked = value; }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            Text = Checked ? Properties.OnText : Properties.OffText;
        }

        private void ApplyProperties()
        {
            Properties.Appearance.Apply(this);
            if (Properties.Appearance.Options.UseTextOptions)
            {
                TextAlign = Properties.Appearance.TextOptions.ToContentAlignment(ContentAlignment.MiddleLeft);
            }
            Text = Checked ? Properties.OnText : Properties.OffText;
        }
    }
}
