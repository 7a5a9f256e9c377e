// Stand-in for DevExpress WinForms, written for this project (only the members the program uses):
// the editors' Properties objects (DevExpress.XtraEditors.Repository), the look-and-feel settings
// (DevExpress.LookAndFeel) and the editor-button / combo-item collections (DevExpress.XtraEditors.Controls).

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.LookAndFeel
{
    /// <summary>Skin settings; kept only, the controls keep the WinForms look.</summary>
    public class UserLookAndFeel
    {
        public string SkinName { get; set; } = "Default";

        public bool UseDefaultLookAndFeel { get; set; } = true;
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles
    {
        Default,
        NoBorder,
        Simple
    }

    public enum ButtonPredefines
    {
        Combo
    }

    /// <summary>A button of a button editor; kept only, the combo's own drop-down arrow stands for it.</summary>
    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
        }
    }

    public class EditorButtonCollection : List<EditorButton>
    {
    }

    /// <summary>
    /// The items of a <see cref="DevExpress.XtraEditors.ComboBoxEdit"/>: any objects, shown by ToString.
    /// Kept in the combo box itself.
    /// </summary>
    public class ComboBoxItemCollection : IEnumerable
    {
        private readonly ComboBox owner;

        internal ComboBoxItemCollection(ComboBox owner)
        {
            this.owner = owner;
        }

        public int Add(object item)
        {
            return owner.Items.Add(item);
        }

        public IEnumerator GetEnumerator()
        {
            return owner.Items.GetEnumerator();
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    using DevExpress.LookAndFeel;

    /// <summary>Settings shared by the editors' Properties objects.</summary>
    public class RepositoryItem : ISupportInitialize
    {
        private bool autoHeight = true;
        private BorderStyles borderStyle = BorderStyles.Default;

        public RepositoryItem()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => OnChanged();
            LookAndFeel = new UserLookAndFeel();
        }

        /// <summary>Raised when a setting changes; the editor applies its settings again.</summary>
        internal event EventHandler Changed;

        public AppearanceObject Appearance { get; private set; }

        public UserLookAndFeel LookAndFeel { get; private set; }

        /// <summary>When false the editor keeps the height the designer gives it.</summary>
        public bool AutoHeight
        {
            get { return autoHeight; }
            set { autoHeight = value; OnChanged(); }
        }

        public BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; OnChanged(); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            OnChanged();
        }

        protected void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private char passwordChar;

        public char PasswordChar
        {
            get { return passwordChar; }
            set { passwordChar = value; OnChanged(); }
        }
    }

    public class RepositoryItemComboBox : RepositoryItemTextEdit
    {
        private readonly ComboBoxEdit owner;

        internal RepositoryItemComboBox(ComboBoxEdit owner)
        {
            this.owner = owner;
            Items = new ComboBoxItemCollection(owner);
            Buttons = new EditorButtonCollection();
            AppearanceDropDown = new AppearanceObject();
            AppearanceFocused = new AppearanceObject();
            AppearanceItemSelected = new AppearanceObject();
            AppearanceDropDown.Changed += (s, e) => OnChanged();
        }

        public ComboBoxItemCollection Items { get; private set; }

        public EditorButtonCollection Buttons { get; private set; }

        /// <summary>The font of the drop-down list is taken from here when set.</summary>
        public AppearanceObject AppearanceDropDown { get; private set; }

        /// <summary>Kept only.</summary>
        public AppearanceObject AppearanceFocused { get; private set; }

        /// <summary>Kept only.</summary>
        public AppearanceObject AppearanceItemSelected { get; private set; }

        /// <summary>Raised with the ComboBoxEdit as sender whenever its selected index changes.</summary>
        public event EventHandler SelectedIndexChanged;

        internal void RaiseSelectedIndexChanged(EventArgs e)
        {
            SelectedIndexChanged?.Invoke(owner, e);
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string caption = string.Empty;

        public string Caption
        {
            get { return caption; }
            set { caption = value ?? string.Empty; OnChanged(); }
        }
    }

    public class RepositoryItemToggleSwitch : RepositoryItem
    {
        private string onText = "On";
        private string offText = "Off";

        public string OnText
        {
            get { return onText; }
            set { onText = value ?? string.Empty; OnChanged(); }
        }

        public string OffText
        {
            get { return offText; }
            set { offText = value ?? string.Empty; OnChanged(); }
        }

        /// <summary>Kept only.</summary>
        public VertAlignment GlyphVerticalAlignment { get; set; }
    }
}
