// Stand-in for the Office-style UI control library's bars, dock sites, dock panes and layout manager: a Bar hosts a ToolStrip/MenuStrip of items or a tabbed pane.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

namespace DevComponents.DotNetBar
{
    public delegate void DockTabClosingEventHandler(object sender, DockTabClosingEventArgs e);

    public class DockTabClosingEventArgs : EventArgs
    {
        public DockTabClosingEventArgs(DockContainerItem item)
        {
            DockContainerItem = item;
        }

        public DockContainerItem DockContainerItem { get; }
        public bool Cancel { get; set; }
    }

    public class PanelDockContainer : PanelEx
    {
    }

    public class NavigationPanePanel : PanelEx
    {
    }

    // Toolbar or menu bar when its Items are ordinary items; a tabbed dock pane when they are DockContainerItems.
    public class Bar : Control
    {
        private ToolStrip strip;
        private bool menuBar;
        private DockContainerItem selected;

        public Bar()
        {
            Items = new ItemCollection(this);
            SetStrip(new ToolStrip());
        }

        public event EventHandler ItemClick;
        public event DockTabClosingEventHandler DockTabClosing;

        public ItemCollection Items { get; }
        internal bool OwnVisible { get; private set; } = true;
        internal ToolStrip Strip => strip;
        protected virtual bool FitToStrip => true;

        public bool MenuBar
        {
            get { return menuBar; }
            set
            {
                if (menuBar != value)
                {
                    menuBar = value;
                    SetStrip(value ? new MenuStrip() : new ToolStrip());
                }
            }
        }

        public DockContainerItem SelectedDockContainerItem
        {
            get { return selected; }
            set { UpdateTabs(value); }
        }

        private bool IsDockBar
        {
            get
            {
                foreach (BaseItem item in Items)
                {
                    if (item is DockContainerItem)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public void RecalcLayout()
        {
            strip.PerformLayout();
            PerformLayout();
            FitHeight();
            Invalidate(true);
        }

        internal void RaiseItemClick(BaseItem item, EventArgs e)
        {
            ItemClick?.Invoke(item, e);
        }

        private void SetStrip(ToolStrip s)
        {
            if (strip != null)
            {
                Controls.Remove(strip);
                strip.Dispose();
            }
            strip = s;
            // The grip is always hidden and no code here handles dragging, so the user cannot
            // move, float or redock a bar, which the library's bars allow.
            s.GripStyle = ToolStripGripStyle.Hidden;
            s.Dock = DockStyle.Top;
            s.SizeChanged += (o, e) => FitHeight();
            // When the strip is shown, Mono lays its overflow out after it, so an item that leaves the overflow keeps its overflow bounds: a second layout puts it in place.
            s.VisibleChanged += (o, e) => s.PerformLayout();
            Controls.Add(s);
            Rebuild();
        }

        private void FitHeight()
        {
            if (FitToStrip && !IsDockBar && Height != strip.Height)
            {
                Height = strip.Height;
            }
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (strip != null && FitToStrip && !IsDockBar)
            {
                height = strip.Height;
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected override void SetVisibleCore(bool value)
        {
            OwnVisible = value;
            base.SetVisibleCore(value);
            (Parent as DockSite)?.UpdateSite();
        }

        // Recreates the strip's items: item buttons, or one tab per DockContainerItem plus a close button.
        internal void Rebuild()
        {
            strip.SuspendLayout();
            strip.Items.Clear();
            if (IsDockBar)
            {
                foreach (BaseItem item in Items)
                {
                    DockContainerItem d = item as DockContainerItem;
                    if (d == null)
                    {
                        continue;
                    }
                    if (d.Control != null && d.Control.Parent != this)
                    {
                        Controls.Add(d.Control);
                    }
                    if (d.Control != null)
                    {
                        d.Control.Dock = DockStyle.Fill;
                    }
                    ToolStripButton tab = new ToolStripButton(d.Text, d.Image)
                    {
                        Visible = d.Visible, Enabled = d.Enabled, ToolTipText = d.Tooltip
                    };
                    tab.Click += (s, e) => UpdateTabs(d);
                    d.Tsi = tab;
                    strip.Items.Add(tab);
                }
                ToolStripButton close = new ToolStripButton("\u00d7") { Alignment = ToolStripItemAlignment.Right, ToolTipText = "Close" };
                close.Click += (s, e) => CloseTab(selected);
                strip.Items.Add(close);
                strip.SendToBack();
                UpdateTabs(selected);
            }
            else
            {
                foreach (BaseItem item in Items)
                {
                    item.Build(strip.Items, menuBar);
                }
            }
            strip.ResumeLayout();
            FitHeight();
        }

        // Selects a visible tab (or the first visible one) and shows only its panel.
        internal void UpdateTabs(DockContainerItem want)
        {
            selected = null;
            foreach (BaseItem item in Items)
            {
                DockContainerItem d = item as DockContainerItem;
                if (d != null && d.Visible && (selected == null || d == want))
                {
                    selected = d;
                }
            }
            foreach (BaseItem item in Items)
            {
                DockContainerItem d = item as DockContainerItem;
                if (d == null)
                {
                    continue;
                }
                if (d.Control != null)
                {
                    d.Control.Visible = d == selected;
                }
                ToolStripButton tab = d.Tsi as ToolStripButton;
                if (tab != null)
                {
                    tab.Checked = d == selected;
                }
            }
        }

        private void CloseTab(DockContainerItem item)
        {
            if (item == null)
            {
                return;
            }
            DockTabClosingEventArgs e = new DockTabClosingEventArgs(item);
            DockTabClosing?.Invoke(this, e);
            if (!e.Cancel)
            {
                item.Visible = false;
            }
        }
    }

    // A Bar whose items stack vertically and fill the control.
    public class ItemPanel : Bar
    {
        public ItemPanel()
        {
            Strip.Dock = DockStyle.Fill;
            Strip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
        }

        protected override bool FitToStrip => false;
    }

    // Edge or fill host for Bars: hidden while none of its Bars is visible; a top or bottom site is as tall as its Bars.
    public class DockSite : Control
    {
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            UpdateSite();
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            UpdateSite();
        }

        private static bool Shown(Control c)
        {
            Bar bar = c as Bar;
            return bar == null || bar.OwnVisible;
        }

        internal void UpdateSite()
        {
            bool any = false;
            foreach (Control c in Controls)
            {
                any |= Shown(c);
            }
            Visible = any;
            PerformLayout();
        }

        /// <summary>
        /// Only top and bottom sites are sized here, to the summed heights of their shown Bars;
        /// left, right and fill sites keep whatever size they are given, and no splitter is made,
        /// so a docked pane cannot be resized by dragging its edge as with the library's dock
        /// sites.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            if (Dock == DockStyle.Top || Dock == DockStyle.Bottom)
            {
                int height = 0;
                foreach (Control c in Controls)
                {
                    height += Shown(c) ? c.Height : 0;
                }
                if (Height != height)
                {
                    Height = height;
                }
            }
            base.OnLayout(e);
        }
    }

    // Saves and restores which bars and dock tabs are visible, as plain XML.
    public class DotNetBarManager : Component
    {
        public DotNetBarManager()
        {
        }

        public DotNetBarManager(IContainer container)
        {
            container.Add(this);
        }

        public Form ParentForm { get; set; }
        public List<Bar> Bars { get; } = new List<Bar>();
        public DockSite TopDockSite { get; set; }
        public DockSite BottomDockSite { get; set; }
        public DockSite LeftDockSite { get; set; }
        public DockSite RightDockSite { get; set; }
        public DockSite FillDockSite { get; set; }
        /// <summary>
        /// Stored only; no bar reads it, whereas the library's manager uses Style to set the look
        /// of the bars it manages.
        /// </summary>
        public eDotNetBarStyle Style { get; set; }

        private List<Bar> AllBars()
        {
            List<Bar> bars = new List<Bar>(Bars);
            if (ParentForm != null)
            {
                Collect(ParentForm, bars);
            }
            return bars;
        }

        private static void Collect(Control parent, List<Bar> bars)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is Bar && !bars.Contains((Bar)c))
                {
                    bars.Add((Bar)c);
                }
                Collect(c, bars);
            }
        }

        /// <summary>
        /// Writes only each named bar's visibility, its selected tab and the visibility of its
        /// named tabs; bar positions, sizes and dock sides are not saved, unlike the library's
        /// layout file, which records them, and bars without a Name are left out.
        /// </summary>
        public void SaveLayout(string path)
        {
            XElement root = new XElement("layout");
            foreach (Bar bar in AllBars())
            {
                if (string.IsNullOrEmpty(bar.Name))
                {
                    continue;
                }
                XElement e = new XElement("bar", new XAttribute("name", bar.Name), new XAttribute("visible", bar.OwnVisible));
                if (bar.SelectedDockContainerItem != null && bar.SelectedDockContainerItem.Name != null)
                {
                    e.Add(new XAttribute("selected", bar.SelectedDockContainerItem.Name));
                }
                foreach (BaseItem item in bar.Items)
                {
                    if (item is DockContainerItem && item.Name != null)
                    {
                        e.Add(new XElement("item", new XAttribute("name", item.Name), new XAttribute("visible", item.Visible)));
                    }
                }
                root.Add(e);
            }
            new XDocument(root).Save(path);
        }

        /// <summary>
        /// Restores only what SaveLayout writes, visibility and the selected tab, never positions
        /// or docking; a missing file or malformed XML leaves the current layout as it is, and
        /// entries naming no known bar are skipped.
        /// </summary>
        public void LoadLayout(string path)
        {
            if (!File.Exists(path))
            {
                return;
            }
            XDocument doc;
            try
            {
                doc = XDocument.Load(path);
            }
            catch (XmlException)
            {
                return;
            }
            List<Bar> bars = AllBars();
            foreach (XElement e in doc.Root.Elements("bar"))
            {
                Bar bar = bars.Find(b => b.Name == (string)e.Attribute("name"));
                if (bar == null)
                {
                    continue;
                }
                DockContainerItem select = null;
                foreach (BaseItem item in bar.Items)
                {
                    foreach (XElement i in e.Elements("item"))
                    {
                        if (item is DockContainerItem && item.Name == (string)i.Attribute("name"))
                        {
                            item.Visible = (bool)i.Attribute("visible");
                        }
                    }
                    if (item.Name != null && item.Name == (string)e.Attribute("selected"))
                    {
                        select = item as DockContainerItem;
                    }
                }
                bar.Visible = (bool)e.Attribute("visible");
                if (select != null && select.Visible)
                {
                    bar.SelectedDockContainerItem = select;
                }
            }
        }
    }
}
