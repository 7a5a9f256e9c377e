// Stand-in for DevExpress WinForms, written for this project (only the members the program uses):
// DevExpress.Utils — DefaultBoolean, the text alignment enums, AppearanceObject with its Options and
// TextOptions, ImageOptions, and a small helper that turns the designers' HTML-ish text into plain text.

using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        Default,
        True
    }

    public enum HorzAlignment
    {
        Default,
        Near,
        Center
    }

    public enum VertAlignment
    {
        Default,
        Center
    }

    public enum WordWrap
    {
        NoWrap
    }

    /// <summary>Which values of an <see cref="AppearanceObject"/> are in force.</summary>
    public class AppearanceOptions
    {
        private bool useFont, useForeColor, useBackColor, useTextOptions;

        internal event EventHandler Changed;

        public bool UseFont { get { return useFont; } set { useFont = value; OnChanged(); } }
        public bool UseForeColor { get { return useForeColor; } set { useForeColor = value; OnChanged(); } }
        public bool UseBackColor { get { return useBackColor; } set { useBackColor = value; OnChanged(); } }
        /// <summary>Kept only; borders keep the WinForms look.</summary>
        public bool UseBorderColor { get; set; }
        public bool UseTextOptions { get { return useTextOptions; } set { useTextOptions = value; OnChanged(); } }

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class TextOptions
    {
        private HorzAlignment hAlignment;
        private VertAlignment vAlignment;

        internal event EventHandler Changed;

        public HorzAlignment HAlignment { get { return hAlignment; } set { hAlignment = value; OnChanged(); } }
        public VertAlignment VAlignment { get { return vAlignment; } set { vAlignment = value; OnChanged(); } }
        /// <summary>Kept only.</summary>
        public WordWrap WordWrap { get; set; }

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The alignment as a WinForms ContentAlignment; Default counts as Near / Top.</summary>
        internal ContentAlignment ToContentAlignment(ContentAlignment fallback)
        {
            if (hAlignment == HorzAlignment.Default && vAlignment == VertAlignment.Default)
            {
                return fallback;
            }
            bool center = hAlignment == HorzAlignment.Center;
            return vAlignment == VertAlignment.Center
                ? center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft
                : center ? ContentAlignment.TopCenter : ContentAlignment.TopLeft;
        }
    }

    /// <summary>
    /// Font and colours the designers assign. Setting a value also switches on its Use flag; the owning
    /// control applies the values whose flag is on (see <see cref="Apply"/>).
    /// </summary>
    public class AppearanceObject
    {
        private Font font;
        private Color foreColor = Color.Empty;
        private Color backColor = Color.Empty;

        public AppearanceObject()
        {
            Options = new AppearanceOptions();
            TextOptions = new TextOptions();
            Options.Changed += (s, e) => OnChanged();
            TextOptions.Changed += (s, e) => OnChanged();
        }

        public event EventHandler Changed;

        public AppearanceOptions Options { get; private set; }

        public TextOptions TextOptions { get; private set; }

        public Font Font
        {
            get { return font; }
            set { font = value; if (value != null) Options.UseFont = true; OnChanged(); }
        }

        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; if (!value.IsEmpty) Options.UseForeColor = true; OnChanged(); }
        }

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; if (!value.IsEmpty) Options.UseBackColor = true; OnChanged(); }
        }

        /// <summary>Kept only; gradients are not drawn.</summary>
        public Color BackColor2 { get; set; }

        /// <summary>Kept only; borders keep the WinForms look.</summary>
        public Color BorderColor { get; set; }

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Puts the font and colours that are in force on a control.</summary>
        internal void Apply(Control control, bool applyBackColor = true)
        {
            if (Options.UseFont && font != null && !Equals(control.Font, font))
            {
                control.Font = font;
            }
            if (Options.UseForeColor && !foreColor.IsEmpty)
            {
                control.ForeColor = foreColor;
            }
            if (applyBackColor && Options.UseBackColor && !backColor.IsEmpty)
            {
                control.BackColor = backColor;
            }
        }
    }

    /// <summary>An image with the event the owner listens to.</summary>
    public class ImageOptions
    {
        private Image image;

        public event EventHandler Changed;

        public Image Image
        {
            get { return image; }
            set { image = value; OnChanged(); }
        }

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Turns the small HTML subset of the designers into plain text.</summary>
    internal static class HtmlText
    {
        private static readonly Regex LineBreak = new Regex(@"<br\s*/?>", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex Tag = new Regex(@"</?[A-Za-z][^<>]*>", RegexOptions.Compiled);

        public static string ToPlain(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            string s = LineBreak.Replace(text, "\n");
            s = Tag.Replace(s, string.Empty);
            return s.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&nbsp;", " ").Replace("&amp;", "&");
        }
    }
}
