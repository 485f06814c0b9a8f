// Stand-in for the Office-style UI control library's item model: each item keeps its own state and shows as a real ToolStripItem in the Bar that hosts it.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class ItemCollection : Collection<BaseItem>
    {
        private bool suspended;

        internal ItemCollection(object owner)
        {
            Owner = owner;
        }

        internal object Owner { get; }

        public void AddRange(BaseItem[] items)
        {
            suspended = true;
            foreach (BaseItem item in items)
            {
                Add(item);
            }
            suspended = false;
            Changed();
        }

        protected override void InsertItem(int index, BaseItem item)
        {
            base.InsertItem(index, item);
            item.Parent = this;
            Changed();
        }

        protected override void SetItem(int index, BaseItem item)
        {
            base.SetItem(index, item);
            item.Parent = this;
            Changed();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
            Changed();
        }

        protected override void ClearItems()
        {
            foreach (BaseItem item in this)
            {
                item.Parent = null;
            }
            base.ClearItems();
            Changed();
        }

        private void Changed()
        {
            Bar bar = Owner as Bar ?? ((BaseItem)Owner).Host;
            if (!suspended && bar != null)
            {
                bar.Rebuild();
            }
        }
    }

    public class BaseItem : Component
    {
        protected string text = "";
        private Image image;
        private bool visible = true;
        private bool enabled = true;
        private string tooltip;
        private ToolStripSeparator separator;

        public BaseItem()
        {
            SubItems = new ItemCollection(this);
        }

        public event EventHandler Click;
        public event EventHandler VisibleChanged;

        public string Name { get; set; }
        public object Tag { get; set; }
        public bool BeginGroup { get; set; }
        public ItemCollection SubItems { get; }

        internal ItemCollection Parent { get; set; }
        internal ToolStripItem Tsi { get; set; }
        internal Bar Host => Parent == null ? null : Parent.Owner as Bar ?? ((BaseItem)Parent.Owner).Host;
        private bool IsHost => Tsi is ToolStripControlHost;

        public string Text
        {
            get { return text; }
            set
            {
                if (text == value)
                {
                    return;
                }
                text = value;
                OnTextChanged();
            }
        }

        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                if (Tsi != null && !IsHost)
                {
                    Tsi.Image = value;
                }
            }
        }

        public string Tooltip
        {
            get { return tooltip; }
            set
            {
                tooltip = value;
                if (Tsi != null)
                {
                    Tsi.ToolTipText = value;
                }
            }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                if (Tsi != null)
                {
                    Tsi.Enabled = value;
                }
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value)
                {
                    return;
                }
                visible = value;
                if (Tsi != null)
                {
                    Tsi.Visible = value;
                }
                if (separator != null)
                {
                    separator.Visible = value;
                }
                OnVisibleChanged(EventArgs.Empty);
            }
        }

        protected virtual void OnTextChanged()
        {
            if (Tsi != null && !IsHost)
            {
                Tsi.Text = text;
            }
        }

        protected virtual void OnVisibleChanged(EventArgs e)
        {
            VisibleChanged?.Invoke(this, e);
        }

        protected virtual void OnClick(EventArgs e)
        {
            Click?.Invoke(this, e);
            Host?.RaiseItemClick(this, e);
        }

        internal virtual ToolStripItem Create(bool menu)
        {
            return new ToolStripLabel();
        }

        // Adds this item's ToolStripItem (and a separator for BeginGroup) to a strip or drop-down.
        internal virtual void Build(ToolStripItemCollection target, bool menu)
        {
            separator = BeginGroup && target.Count > 0 ? new ToolStripSeparator { Visible = visible } : null;
            if (separator != null)
            {
                target.Add(separator);
            }
            ToolStripItem t = Create(menu);
            Tsi = t;
            if (!IsHost)
            {
                t.Text = text;
                t.Image = image;
            }
            t.Name = Name;
            t.ToolTipText = tooltip;
            t.Enabled = enabled;
            t.Visible = visible;
            t.Click += (s, e) => OnClick(e);
            target.Add(t);
        }

        internal void BuildSubItems(ToolStripItemCollection target)
        {
            foreach (BaseItem item in SubItems)
            {
                item.Build(target, true);
            }
        }
    }

    public class ButtonItem : BaseItem
    {
        private bool isChecked;
        private eImagePosition imagePosition;

        public ButtonItem()
        {
        }

        public ButtonItem(string name, string text)
        {
            Name = name;
            this.text = text;
        }

        public event EventHandler CheckedChanged;

        public Keys Shortcut { get; set; }

        // Never toggles itself on click: handlers set it.
        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                {
                    return;
                }
                isChecked = value;
                SetChecked(Tsi);
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public eImagePosition ImagePosition
        {
            get { return imagePosition; }
            set
            {
                imagePosition = value;
                if (Tsi != null)
                {
                    Tsi.TextImageRelation = Relation();
                }
            }
        }

        private TextImageRelation Relation()
        {
            switch (imagePosition)
            {
                case eImagePosition.Top: return TextImageRelation.ImageAboveText;
                case eImagePosition.Bottom: return TextImageRelation.TextAboveImage;
                case eImagePosition.Right: return TextImageRelation.TextBeforeImage;
                default: return TextImageRelation.ImageBeforeText;
            }
        }

        private void SetChecked(ToolStripItem t)
        {
            if (t is ToolStripButton)
            {
                ((ToolStripButton)t).Checked = isChecked;
            }
            else if (t is ToolStripMenuItem)
            {
                ((ToolStripMenuItem)t).Checked = isChecked;
            }
        }

        // A menu entry in menus and drop-downs; on a toolbar a button, or a drop-down button when it has sub-items.
        internal override ToolStripItem Create(bool menu)
        {
            ToolStripItem t;
            if (menu)
            {
                ToolStripMenuItem m = new ToolStripMenuItem();
                if (Shortcut != Keys.None)
                {
                    m.ShortcutKeys = Shortcut;
                }
                BuildSubItems(m.DropDownItems);
                t = m;
            }
            else if (SubItems.Count > 0)
            {
                ToolStripDropDownButton d = new ToolStripDropDownButton();
                BuildSubItems(d.DropDownItems);
                t = d;
            }
            else
            {
                t = new ToolStripButton();
            }
            SetChecked(t);
            t.TextImageRelation = Relation();
            return t;
        }
    }

    public class CheckBoxItem : ButtonItem
    {
        /// <summary>
        /// Shown as a checked button or menu entry rather than the library's check box, and each
        /// click flips Checked before the Click handlers run, so those handlers see the new state.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            Checked = !Checked;
            base.OnClick(e);
        }
    }

    public class ColorPickerDropDown : ButtonItem
    {
        public event EventHandler SelectedColorChanged;

        public Color SelectedColor { get; set; }

        /// <summary>
        /// Opens the standard ColorDialog on click instead of the library's drop-down colour
        /// palette; SelectedColorChanged fires only when the dialog is closed with OK, and the
        /// Click handlers run afterwards either way.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            using (ColorDialog dialog = new ColorDialog { Color = SelectedColor })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    SelectedColor = dialog.Color;
                    SelectedColorChanged?.Invoke(this, EventArgs.Empty);
                }
            }
            base.OnClick(e);
        }
    }

    public class LabelItem : BaseItem
    {
    }

    // Groups its sub-items inline in the host strip.
    public class ItemContainer : BaseItem
    {
        /// <summary>
        /// Adds each sub-item straight into the host strip or drop-down, so the container gets no
        /// ToolStripItem and no separator of its own: its BeginGroup, Text and Image are not shown,
        /// and setting its Visible or Enabled does not reach the sub-items, unlike the library's
        /// ItemContainer, which lays its items out in a box of its own.
        /// </summary>
        internal override void Build(ToolStripItemCollection target, bool menu)
        {
            foreach (BaseItem item in SubItems)
            {
                item.Build(target, menu);
            }
        }
    }

    public class SliderItem : BaseItem
    {
        private int value;
        private int minimum;
        private int maximum = 100;
        private int width = 100;
        private bool labelVisible = true;
        private TrackBar bar;
        private ToolStripLabel label;

        public event EventHandler ValueChanged;

        public int Value
        {
            get { return value; }
            set
            {
                if (this.value == value)
                {
                    return;
                }
                this.value = value;
                Push();
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public int Minimum
        {
            get { return minimum; }
            set { minimum = value; Push(); }
        }

        public int Maximum
        {
            get { return maximum; }
            set { maximum = value; Push(); }
        }

        public int Width
        {
            get { return width; }
            set { width = value; Push(); }
        }

        public bool LabelVisible
        {
            get { return labelVisible; }
            set { labelVisible = value; Push(); }
        }

        private void Push()
        {
            if (bar != null)
            {
                bar.Minimum = minimum;
                bar.Maximum = Math.Max(minimum, maximum);
                bar.Value = Math.Min(bar.Maximum, Math.Max(minimum, value));
                Tsi.Size = new Size(width, 22);
            }
            if (label != null)
            {
                label.Text = text;
                label.Visible = labelVisible && Visible;
            }
        }

        protected override void OnTextChanged()
        {
            Push();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            Push();
            base.OnVisibleChanged(e);
        }

        internal override ToolStripItem Create(bool menu)
        {
            TrackBar t = new TrackBar { AutoSize = false, Height = 22, TickStyle = TickStyle.None };
            t.ValueChanged += (s, e) =>
            {
                if (t.Value != value)
                {
                    value = t.Value;
                    ValueChanged?.Invoke(this, EventArgs.Empty);
                }
            };
            bar = t;
            return new ToolStripControlHost(t) { AutoSize = false };
        }

        internal override void Build(ToolStripItemCollection target, bool menu)
        {
            base.Build(target, menu);
            label = new ToolStripLabel();
            target.Insert(target.IndexOf(Tsi), label);
            Push();
        }
    }

    // A toolbar combo field, or a plain entry (Text, Tag) in a ComboBoxEx.
    public class ComboBoxItem : BaseItem
    {
        private int selectedIndex = -1;
        private ToolStripComboBox combo;

        public event EventHandler SelectedIndexChanged;

        public ArrayList Items { get; } = new ArrayList();
        public int ComboWidth { get; set; } = 100;
        public ComboBoxStyle DropDownStyle { get; set; } = ComboBoxStyle.DropDownList;
        public object SelectedItem => selectedIndex >= 0 && selectedIndex < Items.Count ? Items[selectedIndex] : null;

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (selectedIndex == value)
                {
                    return;
                }
                selectedIndex = value;
                if (combo != null && combo.SelectedIndex != value)
                {
                    combo.SelectedIndex = value;
                }
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public override string ToString()
        {
            return text ?? "";
        }

        internal override ToolStripItem Create(bool menu)
        {
            ToolStripComboBox c = new ToolStripComboBox { DropDownStyle = DropDownStyle, AutoSize = false, Width = ComboWidth };
            // Items are copied into the combo only when the item is built, so later additions to
            // or removals from Items show only after the host bar rebuilds, while the library's
            // ComboBoxItem shows such changes at once.
            c.Items.AddRange(Items.ToArray());
            if (selectedIndex < c.Items.Count)
            {
                c.SelectedIndex = selectedIndex;
            }
            c.SelectedIndexChanged += (s, e) => SelectedIndex = c.SelectedIndex;
            combo = c;
            return c;
        }
    }

    public class TextBoxItem : BaseItem
    {
        public event EventHandler TextChanged;
        public event KeyEventHandler KeyDown;

        public int TextBoxWidth { get; set; } = 100;

        protected override void OnTextChanged()
        {
            if (Tsi != null)
            {
                Tsi.Text = text;
            }
            TextChanged?.Invoke(this, EventArgs.Empty);
        }

        internal override ToolStripItem Create(bool menu)
        {
            ToolStripTextBox t = new ToolStripTextBox { AutoSize = false, Width = TextBoxWidth, Text = text };
            t.TextChanged += (s, e) => Text = t.Text;
            t.KeyDown += (s, e) => KeyDown?.Invoke(this, e);
            return t;
        }
    }

    public class ProgressBarItem : BaseItem
    {
        private int value;
        private int maximum = 100;
        private ToolStripProgressBar bar;

        public int Width { get; set; } = 100;

        public int Maximum
        {
            get { return maximum; }
            set { maximum = value; Push(); }
        }

        public int Value
        {
            get { return value; }
            set { this.value = value; Push(); }
        }

        private void Push()
        {
            if (bar != null)
            {
                bar.Maximum = maximum;
                bar.Value = Math.Min(maximum, Math.Max(0, value));
            }
        }

        internal override ToolStripItem Create(bool menu)
        {
            bar = new ToolStripProgressBar { AutoSize = false, Width = Width };
            Push();
            return bar;
        }
    }

    // One dock tab; its Control (a PanelDockContainer) is shown while the tab is selected.
    public class DockContainerItem : BaseItem
    {
        private Control control;

        public DockContainerItem()
        {
        }

        public DockContainerItem(string name, string text)
        {
            Name = name;
            this.text = text;
        }

        public Control Control
        {
            get { return control; }
            set
            {
                control = value;
                Host?.Rebuild();
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            Bar bar = Host;
            if (bar != null)
            {
                bar.UpdateTabs(Visible ? this : bar.SelectedDockContainerItem);
            }
            base.OnVisibleChanged(e);
        }
    }
}
