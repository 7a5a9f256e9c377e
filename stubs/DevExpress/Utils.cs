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
        True,
        False
    }

    public enum HorzAlignment
    {
        Default,
        Near,
        Center,
        Far
    }

    public enum VertAlignment
    {
        Default,
        Top,
        Center,
        Bottom
    }

    public enum WordWrap
    {
        Default,
        Wrap,
        NoWrap
    }

    /// <summary>Which values of an <see cref="AppearanceObject"/> are in force.</summary>
    public class AppearanceOptions
    {
        private bool useFont, useForeColor, useBackColor, useBorderColor, useTextOptions;

        internal event EventHandler Changed;

        public bool UseFont { get { return useFont; } set { useFont = value; OnChanged(); } }
        public bool UseForeColor { get { return useForeColor; } set { useForeColor = value; OnChanged(); } }
        public bool UseBackColor { get { return useBackColor; } set { useBackColor = value; OnChanged(); } }
        public bool UseBorderColor { get { return useBorderColor; } set { useBorderColor = value; OnChanged(); } }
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
        private WordWrap wordWrap;

        internal event EventHandler Changed;

        public HorzAlignment HAlignment { get { return hAlignment; } set { hAlignment = value; OnChanged(); } }
        public VertAlignment VAlignment { get { return vAlignment; } set { vAlignment = value; OnChanged(); } }
        public WordWrap WordWrap { get { return wordWrap; } set { wordWrap = value; OnChanged(); } }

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
            int col = hAlignment == HorzAlignment.Center ? 1 : hAlignment == HorzAlignment.Far ? 2 : 0;
            int row = vAlignment == VertAlignment.Center ? 1 : vAlignment == VertAlignment.Bottom ? 2 : 0;
            ContentAlignment[,] table =
            {
                { ContentAlignment.TopLeft, ContentAlignment.TopCenter, ContentAlignment.TopRight },
                { ContentAlignment.MiddleLeft, ContentAlignment.MiddleCenter, ContentAlignment.MiddleRight },
                { ContentAlignment.BottomLeft, ContentAlignment.BottomCenter, ContentAlignment.BottomRight }
            };
            return table[row, col];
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
        private Color backColor2 = Color.Empty;
        private Color borderColor = Color.Empty;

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
        public Color BackColor2
        {
            get { return backColor2; }
            set { backColor2 = value; OnChanged(); }
        }

        /// <summary>Kept only; borders keep the WinForms look.</summary>
        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; if (!value.IsEmpty) Options.UseBorderColor = true; OnChanged(); }
        }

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

        protected void OnChanged()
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
