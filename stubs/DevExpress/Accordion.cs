// Stand-in for DevExpress WinForms, written for this project (only the members the program uses):
// DevExpress.XtraBars.Navigation — AccordionControl, a vertical list of clickable elements
// (AccordionControlElement), and SelectedElementChanged.

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Navigation
{
    /// <summary>
    /// Each enum here holds a single member, where DevExpress's ElementStyle also has Group and
    /// AccordionControlViewType also has Standard. Rows exist only after EndInit, so elements added
    /// or hidden later appear only when EndInit runs again; DevExpress shows such changes at once.
    /// Each row paints itself in fixed flat colours, with a side accent for the highlighted
    /// element, instead of using a DevExpress skin.
    /// </summary>
    public enum ElementStyle
    {
        Item
    }

    public enum AccordionControlViewType
    {
        HamburgerMenu
    }

    public enum ScrollBarMode
    {
        Touch
    }

    public class SelectedElementChangedEventArgs : EventArgs
    {
        public SelectedElementChangedEventArgs(AccordionControlElement element)
        {
            Element = element;
        }

        public AccordionControlElement Element { get; private set; }
    }

    public delegate void SelectedElementChangedEventHandler(object sender, SelectedElementChangedEventArgs e);

    /// <summary>Only Normal's font is used, for the items' text; the others are kept only.</summary>
    public class AccordionItemAppearances
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();

        public AppearanceObject Hovered { get; } = new AppearanceObject();

        public AppearanceObject Pressed { get; } = new AppearanceObject();

        public AppearanceObject Disabled { get; } = new AppearanceObject();
    }

    public class AccordionControlAppearances
    {
        /// <summary>Font / colours of the whole control.</summary>
        public AppearanceObject AccordionControl { get; } = new AppearanceObject();

        public AccordionItemAppearances Item { get; } = new AccordionItemAppearances();
    }

    /// <summary>The elements of an AccordionControl; its rows are built from them at EndInit.</summary>
    public class AccordionControlElementCollection : Collection<AccordionControlElement>
    {
        public void AddRange(AccordionControlElement[] elements)
        {
            foreach (AccordionControlElement element in elements)
            {
                Add(element);
            }
        }
    }

    /// <summary>An entry of the accordion, selected when clicked.</summary>
    public class AccordionControlElement : Component
    {
        public event EventHandler Click;

        public object Tag { get; set; }

        public string Name { get; set; } = string.Empty;

        public string Text { get; set; } = string.Empty;

        public bool Visible { get; set; } = true;

        /// <summary>Height of the element's row; 0 means the control's default.</summary>
        public int Height { get; set; }

        /// <summary>Kept only.</summary>
        public ElementStyle Style { get; set; }

        internal void RaiseClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The navigation list: one row per visible element. Clicking a row, or SelectElement, selects the
    /// element, raises SelectedElementChanged (sender: this control) when the selection changes, and
    /// then the element's Click.
    /// </summary>
    public class AccordionControl : ScrollableControl, ISupportInitialize
    {
        internal const int DefaultRowHeight = 40;

        private readonly List<AccordionElementRow> rows = new List<AccordionElementRow>();
        private AccordionControlElement selectedElement;
        private bool allowItemSelection;

        public AccordionControl()
        {
            Appearance.AccordionControl.Changed += (s, e) => ApplyAppearance();
            Appearance.Item.Normal.Changed += (s, e) => ApplyAppearance();
            BackColor = Color.FromArgb(243, 243, 243);
            AutoScroll = true;
            Size = new Size(250, 400);
        }

        public event SelectedElementChangedEventHandler SelectedElementChanged;

        public AccordionControlElementCollection Elements { get; } = new AccordionControlElementCollection();

        public AccordionControlAppearances Appearance { get; } = new AccordionControlAppearances();

        /// <summary>When true the selected element's row is highlighted.</summary>
        public bool AllowItemSelection
        {
            get { return allowItemSelection; }
            set { allowItemSelection = value; InvalidateRows(); }
        }

        /// <summary>Kept only.</summary>
        public ScrollBarMode ScrollBarMode { get; set; }

        /// <summary>Kept only.</summary>
        public AccordionControlViewType ViewType { get; set; }

        public AccordionControlElement SelectedElement => selectedElement;

        /// <summary>Selects the element, raises SelectedElementChanged if it changed, then the element's Click.</summary>
        public void SelectElement(AccordionControlElement element)
        {
            if (!ReferenceEquals(element, selectedElement))
            {
                selectedElement = element;
                InvalidateRows();
                SelectedElementChanged?.Invoke(this, new SelectedElementChangedEventArgs(element));
            }
            element?.RaiseClick();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            RebuildRows();
        }

        internal bool IsHighlighted(AccordionControlElement element)
        {
            return allowItemSelection && ReferenceEquals(element, selectedElement);
        }

        private Font ItemFont()
        {
            AppearanceObject appearance = Appearance.Item.Normal;
            return appearance.Options.UseFont && appearance.Font != null ? appearance.Font : Font;
        }

        private void ApplyAppearance()
        {
            Appearance.AccordionControl.Apply(this);
            InvalidateRows();
        }

        private void InvalidateRows()
        {
            foreach (AccordionElementRow row in rows)
            {
                row.Font = ItemFont();
                row.Invalidate();
            }
        }

        private void RebuildRows()
        {
            SuspendLayout();
            foreach (AccordionElementRow row in rows)
            {
                Controls.Remove(row);
                row.Dispose();
            }
            rows.Clear();
            foreach (AccordionControlElement element in Elements)
            {
                if (element.Visible)
                {
                    AccordionElementRow row = new AccordionElementRow(this, element) { Font = ItemFont() };
                    rows.Add(row);
                    Controls.Add(row);
                }
            }
            ResumeLayout(true);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int y = AutoScrollPosition.Y;
            int total = 0;
            int width = ClientSize.Width;
            foreach (AccordionElementRow row in rows)
            {
                int h = row.Element.Height > 0 ? row.Element.Height : DefaultRowHeight;
                row.SetBounds(0, y, width, h);
                y += h;
                total += h;
            }
            AutoScrollMinSize = new Size(0, total);
        }
    }

    /// <summary>One row of the accordion: the element's text; click selects it.</summary>
    internal sealed class AccordionElementRow : Control
    {
        private readonly AccordionControl owner;
        private bool hovered;

        public AccordionElementRow(AccordionControl owner, AccordionControlElement element)
        {
            this.owner = owner;
            Element = element;
            Name = element.Name;
            Text = element.Text;
            Cursor = Cursors.Hand;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                     | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public AccordionControlElement Element { get; private set; }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            hovered = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hovered = false;
            Invalidate();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            owner.SelectElement(Element);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            bool selected = owner.IsHighlighted(Element);
            Color back = selected ? Color.FromArgb(204, 228, 247) : hovered ? Color.FromArgb(229, 229, 229) : owner.BackColor;
            using (SolidBrush brush = new SolidBrush(back))
            {
                g.FillRectangle(brush, ClientRectangle);
            }
            if (selected)
            {
                using (SolidBrush accent = new SolidBrush(Color.FromArgb(0, 120, 215)))
                {
                    g.FillRectangle(accent, 0, 4, 4, Height - 8);
                }
            }

            Rectangle textRect = new Rectangle(16, 0, Math.Max(0, Width - 20), Height);
            TextRenderer.DrawText(g, Element.Text, Font, textRect, owner.ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
        }
    }
}
