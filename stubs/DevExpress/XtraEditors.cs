// Stand-in for the DevExpress WinForms controls used by AuditaNET (see Utils.cs): editors, panels
// and repository items, each editor hosting the matching System.Windows.Forms control.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder }
    public enum ButtonPredefines { Ellipsis, Combo }
    public enum TextEditStyles { Standard, DisableTextEditor }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public ButtonPredefines Kind { get; set; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public class MaskProperties
    {
        public string EditMask { get; set; } = "";
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of an editor (its Properties) or of a grid column editor.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        bool readOnly;
        internal event EventHandler PropertiesChanged;
        public RepositoryItem() { Appearance.Changed += (s, e) => OnChanged(); }
        internal void OnChanged() => PropertiesChanged?.Invoke(this, EventArgs.Empty);
        public string Name { get; set; } = "";
        public bool AutoHeight { get; set; } = true;
        public bool ReadOnly { get => readOnly; set { readOnly = value; OnChanged(); } }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() => OnChanged();
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        char passwordChar;
        public string NullText { get; set; } = "";
        public char PasswordChar { get => passwordChar; set { passwordChar = value; OnChanged(); } }
        public MaskProperties Mask { get; } = new MaskProperties();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        TextEditStyles textEditStyle;
        public RepositoryItemButtonEdit() { Buttons.Changed = OnChanged; }
        public OwnedCollection<EditorButton> Buttons { get; } = new OwnedCollection<EditorButton>();
        public TextEditStyles TextEditStyle { get => textEditStyle; set { textEditStyle = value; OnChanged(); } }
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit { }

    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public RepositoryItemComboBox() { Items.Changed = OnChanged; }
        public OwnedCollection<object> Items { get; } = new OwnedCollection<object>();
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        bool isFloatValue = true;
        public bool IsFloatValue { get => isFloatValue; set { isFloatValue = value; OnChanged(); } }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        string caption = "";
        HorzAlignment glyphAlignment;
        public string Caption { get => caption; set { caption = value ?? ""; OnChanged(); } }
        public HorzAlignment GlyphAlignment { get => glyphAlignment; set { glyphAlignment = value; OnChanged(); } }
    }

    public class RepositoryItemProgressBar : RepositoryItem { }
}

namespace DevExpress.XtraEditors
{
    /// <summary>Shared look of editors (the layout control); nothing is taken from it.</summary>
    public interface IStyleController { }

    /// <summary>Base of the editors: one WinForms control filling the editor, plus Properties.</summary>
    public abstract class BaseEdit : Control
    {
        static ToolTip toolTip;
        SuperToolTip superTip;
        protected readonly Control Inner;

        protected BaseEdit(Control inner, RepositoryItem properties)
        {
            Inner = inner;
            Inner.Dock = DockStyle.Fill;
            Controls.Add(Inner);
            PropertiesCore = properties;
            properties.PropertiesChanged += (s, e) => ApplyProperties();
            Size = new Size(100, 20);
        }

        internal RepositoryItem PropertiesCore { get; }
        public IDXMenuManager MenuManager { get; set; }
        public IStyleController StyleController { get; set; }
        public abstract object EditValue { get; set; }

        public SuperToolTip SuperTip
        {
            get => superTip;
            set
            {
                superTip = value;
                if (toolTip == null) toolTip = new ToolTip();
                toolTip.SetToolTip(Inner, value?.ToPlainText());
            }
        }

        protected virtual void ApplyProperties()
        {
            var appearance = PropertiesCore.Appearance;
            if (appearance.ForeColor != Color.Empty) Inner.ForeColor = appearance.ForeColor;
            if (appearance.BackColor != Color.Empty) Inner.BackColor = appearance.BackColor;
            if (appearance.Font != null) Inner.Font = appearance.Font;
        }

        protected static string ToText(object value) => value == null || value is DBNull ? "" : value.ToString();
    }

    public class TextEdit : BaseEdit
    {
        public TextEdit() : this(new RepositoryItemTextEdit()) { }
        protected TextEdit(RepositoryItemTextEdit properties) : base(new TextBox(), properties)
        {
            Box.TextChanged += (s, e) => OnTextChanged(e);
        }

        protected TextBox Box => (TextBox)Inner;
        public RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)PropertiesCore;
        public override string Text { get => Box.Text; set => Box.Text = value ?? ""; }
        public override object EditValue { get => Box.Text; set => Box.Text = ToText(value); }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            Box.ReadOnly = Properties.ReadOnly;
            Box.PasswordChar = Properties.PasswordChar;
        }
    }

    /// <summary>Text box with one button per Properties.Buttons entry; ButtonClick fires even when read-only.</summary>
    public class ButtonEdit : TextEdit
    {
        readonly Panel buttonPanel = new Panel { Dock = DockStyle.Right, Width = 0 };

        public ButtonEdit() : this(new RepositoryItemButtonEdit()) { }
        protected ButtonEdit(RepositoryItemButtonEdit properties) : base(properties) { Controls.Add(buttonPanel); }

        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)PropertiesCore;
        public event ButtonPressedEventHandler ButtonClick;

        protected virtual void OnButtonClick(EditorButton button) => ButtonClick?.Invoke(this, new ButtonPressedEventArgs(button));

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (Properties.TextEditStyle == TextEditStyles.DisableTextEditor) Box.ReadOnly = true;
            buttonPanel.Controls.Clear();
            foreach (var editorButton in Properties.Buttons)
            {
                var button = new Button
                {
                    Text = editorButton.Kind == ButtonPredefines.Combo ? "▼" : "…", Dock = DockStyle.Right,
                    Width = 20, Tag = editorButton, FlatStyle = FlatStyle.Flat, TabStop = false, Padding = Padding.Empty
                };
                button.Click += (s, e) => OnButtonClick((EditorButton)((Control)s).Tag);
                buttonPanel.Controls.Add(button);
            }
            buttonPanel.Width = 20 * Properties.Buttons.Count;
        }
    }

    /// <summary>Date editor: EditValue is null or a DateTime; the combo button opens a calendar.</summary>
    public class DateEdit : ButtonEdit
    {
        object value;

        public DateEdit() : base(new RepositoryItemDateEdit()) { Box.Leave += (s, e) => Text = Box.Text; }

        public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)PropertiesCore;

        public override object EditValue
        {
            get => value;
            set
            {
                this.value = value is DBNull ? null : value is string s ? ParseOrNull(s) : value;
                Box.Text = Text;
            }
        }

        public DateTime DateTime { get => value is DateTime d ? d : DateTime.MinValue; set => EditValue = value; }

        public override string Text
        {
            get
            {
                if (!(value is DateTime d)) return "";
                var format = Properties.DisplayFormat;
                return d.ToString(format.FormatType == FormatType.DateTime && format.FormatString.Length > 0 ? format.FormatString : "d");
            }
            set => EditValue = ParseOrNull(value);
        }

        object ParseOrNull(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            var format = Properties.DisplayFormat.FormatString;
            if (format.Length > 0 && DateTime.TryParseExact(text.Trim(), format, null, DateTimeStyles.None, out var exact)) return exact;
            return DateTime.TryParse(text, out var parsed) ? (object)parsed : value;
        }

        protected override void ApplyProperties() { base.ApplyProperties(); Box.Text = Text; }

        protected override void OnButtonClick(EditorButton button)
        {
            base.OnButtonClick(button);
            if (Properties.ReadOnly) return;
            var calendar = new MonthCalendar { MaxSelectionCount = 1 };
            if (value is DateTime current) calendar.SetDate(current);
            var dropDown = new ToolStripDropDown { Padding = Padding.Empty };
            dropDown.Items.Add(new ToolStripControlHost(calendar) { Margin = Padding.Empty, Padding = Padding.Empty });
            calendar.DateSelected += (s, e) => { EditValue = e.Start.Date; dropDown.Close(); };
            dropDown.Show(this, new Point(0, Height));
        }
    }

    /// <summary>Combo box: Properties.Items are the list; DisableTextEditor blocks typing.</summary>
    public class ComboBoxEdit : BaseEdit
    {
        public ComboBoxEdit() : base(new ComboBox { DropDownStyle = ComboBoxStyle.DropDown }, new RepositoryItemComboBox())
        {
            Combo.KeyPress += (s, e) =>
            {
                if (Properties.ReadOnly || Properties.TextEditStyle == TextEditStyles.DisableTextEditor) e.Handled = true;
            };
            Combo.TextChanged += (s, e) => OnTextChanged(e);
        }

        ComboBox Combo => (ComboBox)Inner;
        public RepositoryItemComboBox Properties => (RepositoryItemComboBox)PropertiesCore;
        public override string Text { get => Combo.Text; set => Combo.Text = value ?? ""; }
        public int SelectedIndex { get => Combo.SelectedIndex; set => Combo.SelectedIndex = value; }

        public override object EditValue
        {
            get => Combo.SelectedIndex >= 0 ? Combo.SelectedItem : (Combo.Text.Length > 0 ? Combo.Text : null);
            set
            {
                int index = value == null ? -1 : Combo.Items.IndexOf(value);
                if (index >= 0) Combo.SelectedIndex = index; else Combo.Text = ToText(value);
            }
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            var items = Properties.Items;
            bool same = items.Count == Combo.Items.Count;
            for (int i = 0; same && i < items.Count; i++) same = Equals(items[i], Combo.Items[i]);
            if (same) return;
            string text = Combo.Text;
            Combo.Items.Clear();
            foreach (var item in items) Combo.Items.Add(item);
            Combo.Text = text;
        }
    }

    public class SpinEdit : BaseEdit
    {
        public SpinEdit() : base(new NumericUpDown { Minimum = -1000000000m, Maximum = 1000000000m, TextAlign = HorizontalAlignment.Right },
            new RepositoryItemSpinEdit()) { }

        NumericUpDown Spin => (NumericUpDown)Inner;
        public RepositoryItemSpinEdit Properties => (RepositoryItemSpinEdit)PropertiesCore;
        public decimal Value { get => Spin.Value; set => Spin.Value = value; }
        public override object EditValue { get => Spin.Value; set => Spin.Value = value == null || value is DBNull ? 0m : Convert.ToDecimal(value); }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            Spin.DecimalPlaces = Properties.IsFloatValue ? 2 : 0;
            Spin.ReadOnly = Properties.ReadOnly;
        }
    }

    public class CheckEdit : BaseEdit
    {
        public CheckEdit() : base(new CheckBox(), new RepositoryItemCheckEdit())
        {
            Box.CheckedChanged += (s, e) => CheckedChanged?.Invoke(this, e);
            Size = new Size(75, 19);
        }

        CheckBox Box => (CheckBox)Inner;
        public RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)PropertiesCore;
        public bool Checked { get => Box.Checked; set => Box.Checked = value; }
        public override object EditValue { get => Box.Checked; set => Box.Checked = value is bool b ? b : value != null && !(value is DBNull) && Convert.ToBoolean(value); }
        public event EventHandler CheckedChanged;

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            Box.Text = Properties.Caption;
            Box.AutoCheck = !Properties.ReadOnly;
            bool far = Properties.GlyphAlignment == HorzAlignment.Far;
            Box.CheckAlign = far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
        }
    }

    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
            Appearance.Changed += (s, e) =>
            {
                if (Appearance.Font != null) Font = Appearance.Font;
                if (Appearance.ForeColor != Color.Empty) ForeColor = Appearance.ForeColor;
            };
        }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        BorderStyles borderStyle;
        public PanelControl() { base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle; }
        public new BorderStyles BorderStyle
        {
            get => borderStyle;
            set
            {
                borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>Two panels side by side; SplitterPosition is the width of Panel1.</summary>
    public class SplitContainerControl : SplitContainer, ISupportInitialize
    {
        int splitterPosition = -1;
        public SplitContainerControl() { FixedPanel = FixedPanel.Panel1; }
        public int SplitterPosition { get => SplitterDistance; set { splitterPosition = value; ApplySplitter(); } }

        void ApplySplitter()
        {
            if (splitterPosition >= 0 && splitterPosition < Width - SplitterWidth)
                try { SplitterDistance = splitterPosition; } catch (InvalidOperationException) { }
        }

        protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); ApplySplitter(); splitterPosition = -1; }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() => ApplySplitter();
    }
}
