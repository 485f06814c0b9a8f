// Stand-in for the Office-style UI control library (forms, standalone controls, style objects, enums): plain WinForms controls underneath.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.Rendering;

namespace DevComponents.DotNetBar
{
    public enum eButtonColor
    {
        Orange,
        OrangeWithBackground,
        Magenta,
        BlueWithBackground
    }

    public enum eButtonTextAlignment
    {
        Left,
        Center,
        Right
    }

    public enum eColorSchemePart
    {
        None,
        BarBackground,
        BarBackground2,
        PanelBackground,
        PanelBackground2,
        PanelBorder,
        PanelText
    }

    public enum eDotNetBarStyle
    {
        OfficeXP,
        Office2003,
        VS2005,
        Office2007
    }

    public enum eBorderType
    {
        None,
        SingleLine,
        Etched,
        Sunken
    }

    public enum eImagePosition
    {
        Left,
        Right,
        Top,
        Bottom
    }

    public class SchemeColor
    {
        public eColorSchemePart ColorSchemePart { get; set; }
        public Color Color { get; set; }
    }

    // One style object for Style, BackgroundStyle and Border: styling only.
    public class StyleInfo
    {
        public string Class { get; set; }
        public StringAlignment Alignment { get; set; }
        public eBorderType Border { get; set; }
        public int GradientAngle { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public SchemeColor BackColor1 { get; } = new SchemeColor();
        public SchemeColor BackColor2 { get; } = new SchemeColor();
        public SchemeColor BorderColor { get; } = new SchemeColor();
        public SchemeColor ForeColor { get; } = new SchemeColor();
    }

    /// <summary>
    /// A plain Form that keeps the system window frame; the library's Office2007Form draws its own
    /// Office 2007 styled caption and border.
    /// </summary>
    public class Office2007Form : Form
    {
    }

    public class ButtonX : Button
    {
        private eButtonTextAlignment textAlignment = eButtonTextAlignment.Center;

        public ButtonX()
        {
            TextImageRelation = TextImageRelation.ImageBeforeText;
        }

        /// <summary>
        /// Only stored: nothing here reads it, so the button keeps the standard system look,
        /// whereas the library's ButtonX paints itself in the chosen colour table.
        /// </summary>
        public eButtonColor ColorTable { get; set; }

        public eButtonTextAlignment TextAlignment
        {
            get { return textAlignment; }
            set
            {
                textAlignment = value;
                TextAlign = value == eButtonTextAlignment.Left ? ContentAlignment.MiddleLeft
                    : value == eButtonTextAlignment.Right ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter;
            }
        }
    }

    public class LabelX : Label
    {
        private StringAlignment textAlignment;

        public LabelX()
        {
            TextAlign = ContentAlignment.MiddleLeft;
        }

        public StyleInfo BackgroundStyle { get; } = new StyleInfo();

        public StringAlignment TextAlignment
        {
            get { return textAlignment; }
            set
            {
                textAlignment = value;
                TextAlign = value == StringAlignment.Near ? ContentAlignment.MiddleLeft
                    : value == StringAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter;
            }
        }
    }

    public class PanelEx : Panel
    {
        /// <summary>
        /// CanvasColor, ColorSchemeStyle and Style are kept but never used for drawing, so the
        /// panel paints as a plain Panel; in the library these settings drive the panel's
        /// background, border and text painting.
        /// </summary>
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public StyleInfo Style { get; } = new StyleInfo();
    }

    public static class MessageBoxEx
    {
        /// <summary>
        /// Each overload forwards to the standard MessageBox, so the dialog has the system look
        /// rather than the library's own styled message box.
        /// </summary>
        public static DialogResult Show(string text, string caption)
        {
            return MessageBox.Show(text, caption);
        }

        public static DialogResult Show(IWin32Window owner, string text)
        {
            return MessageBox.Show(owner, text);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return MessageBox.Show(owner, text, caption);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(owner, text, caption, buttons);
        }
    }

    public static class RibbonPredefinedColorSchemes
    {
        // Paints the form and its bars, dock sites and panels in the scheme's background colour.
        public static void ChangeOffice2007ColorTable(Control target, eOffice2007ColorScheme scheme)
        {
            Color color = scheme == eOffice2007ColorScheme.Blue ? Color.FromArgb(191, 219, 255)
                : scheme == eOffice2007ColorScheme.Black ? Color.FromArgb(150, 150, 150) : Color.FromArgb(208, 212, 221);
            Recolor(target, color);
        }

        private static void Recolor(Control c, Color color)
        {
            if (c is Form || c is DockSite || c is Bar || c is ToolStrip || c is PanelEx)
            {
                c.BackColor = color;
            }
            foreach (Control child in c.Controls)
            {
                Recolor(child, color);
            }
        }
    }
}

namespace DevComponents.DotNetBar.Rendering
{
    public enum eOffice2007ColorScheme
    {
        Blue,
        Black,
        Silver
    }
}

namespace DevComponents.DotNetBar.Controls
{
    public class ComboBoxEx : ComboBox
    {
        // Paints the items itself, so an owner-drawn list with no DrawItem handler still shows its texts.
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font ?? Font, e.Bounds, e.ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }

        // No change notice while nothing is selected (e.g. after Items.Clear()).
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (SelectedIndex >= 0)
            {
                base.OnSelectedIndexChanged(e);
            }
        }
    }

    public class ListViewEx : ListView
    {
        public StyleInfo Border { get; } = new StyleInfo();
    }

    public class TextBoxX : TextBox
    {
        public StyleInfo Border { get; } = new StyleInfo();
    }

    public class CheckBoxX : CheckBox
    {
        public object CheckValue { get; set; }
    }
}

namespace DevComponents.Editors
{
    public class ComboItem
    {
        public string Text { get; set; } = "";
        public object Tag { get; set; }

        public override string ToString()
        {
            return Text ?? "";
        }
    }
}
