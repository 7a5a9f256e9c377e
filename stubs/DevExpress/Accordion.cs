// Stand-in for DevExpress WinForms, written for this project (only the members the program uses):
// DevExpress.XtraBars.Navigation — AccordionControl, a vertical list of clickable elements
// (AccordionControlElement, with child elements), and SelectedElementChanged.

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Navigation
{
    public enum ElementStyle
    {
        Group,
        Item
    }

    public enum AccordionControlViewType
    {
        Standard,
        HamburgerMenu
    }

    public enum ScrollBarMode
    {
        Default,
        Auto,
        Touch,
        Fluent,
        Hidden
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

    public class AccordionItemAppearances
    {
        public AccordionItemAppearances()
        {
            Normal = new AppearanceObject();
            Hovered = new AppearanceObject();
            Pressed = new AppearanceObject();
            Disabled = new AppearanceObject();
        }

        public AppearanceObject Normal { get; private set; }

        public AppearanceObject Hovered { get; private set; }

        public AppearanceObject Pressed { get; private set; }

        public AppearanceObject Disabled { get; private set; }
    }

    public class AccordionControlAppearances
    {
        public AccordionControlAppearances()
        {
            AccordionControl = new AppearanceObject();
            Item = new AccordionItemAppearances();
            Group = new AccordionItemAppearances();
        }

        /// <summary>Font / colours of the whole control.</summary>
        public AppearanceObject AccordionControl { get; private set; }

        /// <summary>Item.Normal's font is used for the items' text.</summary>
        public AccordionItemAppearances Item { get; private set; }

        /// <summary>Group.Normal's font is used for the groups' text.</summary>
        public AccordionItemAppearances Group { get; private set; }
    }

    /// <summary>The elements of an AccordionControl or of a parent element.</summary>
    public class AccordionControlElementCollection : Collection<AccordionControlElement>
    {
        private readonly AccordionControl ownerControl;
        private readonly AccordionControlElement ownerElement;

        internal AccordionControlElementCollection(AccordionControl ownerControl, AccordionControlElement ownerElement)
        {
            this.ownerControl = ownerControl;
            this.ownerElement = ownerElement;
        }

        public void AddRange(AccordionControlElement[] elements)
        {
            foreach (AccordionControlElement element in elements)
            {
                Items.Add(element);
                Attach(element);
            }
            Changed();
        }

        protected override void InsertItem(int index, AccordionControlElement item)
        {
            base.InsertItem(index, item);
            Attach(item);
            Changed();
        }

        protected override void SetItem(int index, AccordionControlElement item)
        {
            Detach(this[index]);
            base.SetItem(index, item);
            Attach(item);
            Changed();
        }

        protected override void RemoveItem(int index)
        {
            Detach(this[index]);
            base.RemoveItem(index);
            Changed();
        }

        protected override void ClearItems()
        {
            foreach (AccordionControlElement element in this)
            {
                Detach(element);
            }
            base.ClearItems();
            Changed();
        }

        private void Attach(AccordionControlElement element)
        {
            element.OwnerElement = ownerElement;
            element.AttachedControl = ownerControl;
        }

        private static void Detach(AccordionControlElement element)
        {
            element.OwnerElement = null;
            element.AttachedControl = null;
        }

        private void Changed()
        {
            AccordionControl control = ownerControl ?? ownerElement?.AccordionControl;
            control?.OnElementsChanged();
        }
    }

    /// <summary>An entry of the accordion. Item style elements are selected when clicked; Group style
    /// elements expand or collapse their child elements.</summary>
    public class AccordionControlElement : Component
    {
        private string text = string.Empty;
        private string name = string.Empty;
        private bool visible = true;
        private bool enabled = true;
        private bool expanded = true;
        private int height;
        private ElementStyle style = ElementStyle.Group;

        public AccordionControlElement()
        {
            Elements = new AccordionControlElementCollection(null, this);
            ImageOptions = new ImageOptions();
            ImageOptions.Changed += (s, e) => OnChanged();
        }

        public AccordionControlElement(ElementStyle style)
            : this()
        {
            this.style = style;
        }

        public event EventHandler Click;

        public AccordionControlElementCollection Elements { get; private set; }

        public ImageOptions ImageOptions { get; private set; }

        public object Tag { get; set; }

        public string Name
        {
            get { return name; }
            set { name = value ?? string.Empty; OnChanged(); }
        }

        public string Text
        {
            get { return text; }
            set { text = value ?? string.Empty; OnChanged(); }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; OnChanged(); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; OnChanged(); }
        }

        public bool Expanded
        {
            get { return expanded; }
            set { expanded = value; OnChanged(); }
        }

        /// <summary>Height of the element's row; 0 means the control's default.</summary>
        public int Height
        {
            get { return height; }
            set { height = value; OnChanged(); }
        }

        public ElementStyle Style
        {
            get { return style; }
            set { style = value; OnChanged(); }
        }

        /// <summary>The parent element, or null for a top-level element.</summary>
        public AccordionControlElement OwnerElement { get; internal set; }

        internal AccordionControl AttachedControl { get; set; }

        public AccordionControl AccordionControl
        {
            get { return AttachedControl ?? OwnerElement?.AccordionControl; }
        }

        internal void RaiseClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }

        private void OnChanged()
        {
            AccordionControl?.OnElementsChanged();
        }

        public override string ToString()
        {
            return text;
        }
    }

    /// <summary>
    /// The navigation list: one row per visible element (children indented under their parent).
    /// Clicking a row, or SelectElement, selects the element, raises SelectedElementChanged (sender:
    /// this control) when the selection changes, and then the element's Click.
    /// </summary>
    public class AccordionControl : ScrollableControl, ISupportInitialize
    {
        internal const int DefaultRowHeight = 40;

        private readonly List<AccordionElementRow> rows = new List<AccordionElementRow>();
        private AccordionControlElement selectedElement;
        private int initCount;
        private bool allowItemSelection;

        public AccordionControl()
        {
            Elements = new AccordionControlElementCollection(this, null);
            Appearance = new AccordionControlAppearances();
            Appearance.AccordionControl.Changed += (s, e) => ApplyAppearance();
            Appearance.Item.Normal.Changed += (s, e) => ApplyAppearance();
            Appearance.Group.Normal.Changed += (s, e) => ApplyAppearance();
            BackColor = Color.FromArgb(243, 243, 243);
            AutoScroll = true;
            Size = new Size(250, 400);
        }

        public event SelectedElementChangedEventHandler SelectedElementChanged;

        public AccordionControlElementCollection Elements { get; private set; }

        public AccordionControlAppearances Appearance { get; private set; }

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

        /// <summary>Setting it selects the element without raising the element's Click.</summary>
        public AccordionControlElement SelectedElement
        {
            get { return selectedElement; }
            set { Select(value, false); }
        }

        /// <summary>Selects the element, raises SelectedElementChanged if it changed, then the element's Click.</summary>
        public void SelectElement(AccordionControlElement element)
        {
            Select(element, true);
        }

        public void BeginInit()
        {
            initCount++;
        }

        public void EndInit()
        {
            if (initCount > 0)
            {
                initCount--;
            }
            if (initCount == 0)
            {
                RebuildRows();
            }
        }

        internal void OnElementsChanged()
        {
            if (initCount == 0)
            {
                RebuildRows();
            }
        }

        internal void OnRowClicked(AccordionControlElement element)
        {
            if (!element.Enabled)
            {
                return;
            }
            if (element.Style == ElementStyle.Group)
            {
                element.Expanded = !element.Expanded;
                element.RaiseClick();
                return;
            }
            Select(element, true);
        }

        internal bool IsHighlighted(AccordionControlElement element)
        {
            return allowItemSelection && ReferenceEquals(element, selectedElement);
        }

        internal Font FontFor(AccordionControlElement element)
        {
            AppearanceObject appearance = element.Style == ElementStyle.Group ? Appearance.Group.Normal : Appearance.Item.Normal;
            return appearance.Options.UseFont && appearance.Font != null ? appearance.Font : Font;
        }

        private void Select(AccordionControlElement element, bool raiseClick)
        {
            if (!ReferenceEquals(element, selectedElement))
            {
                selectedElement = element;
                InvalidateRows();
                SelectedElementChanged?.Invoke(this, new SelectedElementChangedEventArgs(element));
            }
            if (raiseClick && element != null)
            {
                element.RaiseClick();
            }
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
                row.Font = FontFor(row.Element);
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
            AddRows(Elements, 0);
            foreach (AccordionElementRow row in rows)
            {
                Controls.Add(row);
            }
            ResumeLayout(true);
        }

        private void AddRows(IEnumerable<AccordionControlElement> elements, int level)
        {
            foreach (AccordionControlElement element in elements)
            {
                if (!element.Visible)
                {
                    continue;
                }
                AccordionElementRow row = new AccordionElementRow(this, element, level);
                row.Font = FontFor(element);
                rows.Add(row);
                if (element.Expanded && element.Elements.Count > 0)
                {
                    AddRows(element.Elements, level + 1);
                }
            }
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

    /// <summary>One row of the accordion: the element's image and text; click selects it.</summary>
    internal sealed class AccordionElementRow : Control
    {
        private readonly AccordionControl owner;
        private readonly int level;
        private bool hovered;

        public AccordionElementRow(AccordionControl owner, AccordionControlElement element, int level)
        {
            this.owner = owner;
            this.level = level;
            Element = element;
            Name = element.Name;
            Text = element.Text;
            Enabled = element.Enabled;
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
            owner.OnRowClicked(Element);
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

            int x = 16 + level * 20;
            Image image = Element.ImageOptions.Image;
            if (image != null)
            {
                int size = Math.Min(Math.Min(image.Width, image.Height), Height - 8);
                g.DrawImage(image, new Rectangle(x, (Height - size) / 2, size, size));
                x += size + 10;
            }

            Color fore = Element.Enabled ? owner.ForeColor : SystemColors.GrayText;
            Rectangle textRect = new Rectangle(x, 0, Math.Max(0, Width - x - 4), Height);
            TextRenderer.DrawText(g, Element.Text, Font, textRect, fore,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
        }
    }
}
