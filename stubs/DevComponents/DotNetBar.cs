// Stand-in for DevComponents DotNetBar (DevComponents.DotNetBar, DevComponents.DotNetBar.Controls,
// DevComponents.Editors): no package serves it. Only the types and members that APP31's forms use;
// each control is its Windows Forms counterpart, style-only members are plain settable properties.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eDotNetBarStyle { OfficeXP, Office2003, VS2005, Office2007 }
    public enum eBorderType { None, SingleLine, Etched }
    public enum eColorSchemePart
    {
        None, BarBackground, BarBackground2, BarDockedBorder, PanelText, ItemText, ItemHotText, ItemHotBorder,
        ItemHotBackground, ItemHotBackground2, ItemPressedText, ItemPressedBorder, ItemPressedBackground, ItemPressedBackground2
    }
    public enum eCornerType { Square, Rounded }
    public enum eSideBarLayoutType { Default, MultiColumn }
    public enum eStyleBorderType { None, Solid }
    public enum eStyleBackgroundImage { Stretch, Tile }
    public enum eStyleTextAlignment { Near, Center, Far }

    public class ColorEx
    {
        public Color Color { get; set; }
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    /// <summary>Style settings of panels and inputs; kept, not drawn.</summary>
    public class ItemStyle
    {
        public StringAlignment Alignment { get; set; }
        public ColorEx BackColor1 { get; } = new ColorEx();
        public ColorEx BackColor2 { get; } = new ColorEx();
        public ColorEx BorderColor { get; } = new ColorEx();
        public ColorEx ForeColor { get; } = new ColorEx();
        public eBorderType Border { get; set; }
        public int GradientAngle { get; set; }
        public Color BackColor { get; set; }
        public int BackColorGradientAngle { get; set; }
        public eStyleBorderType BorderBottom { get; set; }
        public eStyleBorderType BorderLeft { get; set; }
        public eStyleBorderType BorderRight { get; set; }
        public eStyleBorderType BorderTop { get; set; }
        public int BorderBottomWidth { get; set; }
        public int BorderLeftWidth { get; set; }
        public int BorderRightWidth { get; set; }
        public int BorderTopWidth { get; set; }
        public eColorSchemePart BorderColorSchemePart { get; set; }
        public eColorSchemePart TextColorSchemePart { get; set; }
        public int CornerDiameter { get; set; }
        public eCornerType CornerType { get; set; }
        public string Class { get; set; }
        public eStyleTextAlignment TextAlignment { get; set; }
        public eStyleBackgroundImage BackgroundImagePosition { get; set; }
    }

    internal static class Markup
    {
        // DotNetBar text markup such as <font color="#000000">..</font> is shown without the tags
        public static string Plain(string text)
        {
            return text == null ? null : Regex.Replace(text, "<[^>]*>", "");
        }
    }

    public class ButtonX : Button
    {
        public eDotNetBarStyle Style { get; set; }
    }

    public class LabelX : Label
    {
    }

    public class PanelEx : Panel
    {
        public Color CanvasColor { get; set; }
        public ItemStyle Style { get; } = new ItemStyle();
        public ItemStyle StyleMouseDown { get; } = new ItemStyle();
        public ItemStyle StyleMouseOver { get; } = new ItemStyle();

        // the panels 保存 / 退出 are clicked like buttons: show their text
        public override string Text { get { return base.Text; } set { base.Text = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }

    public class BaseItem
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public BaseItem Parent { get; internal set; }
        public SubItemsCollection SubItems { get; }

        public BaseItem()
        {
            SubItems = new SubItemsCollection(this);
        }
    }

    public class SubItemsCollection
    {
        private readonly BaseItem owner;
        private readonly List<BaseItem> items = new List<BaseItem>();
        internal event EventHandler Changed;

        internal SubItemsCollection(BaseItem owner)
        {
            this.owner = owner;
        }

        public int Count { get { return items.Count; } }
        public BaseItem this[int index] { get { return items[index]; } }
        internal IEnumerable<BaseItem> All { get { return items; } }

        public void Add(BaseItem item)
        {
            items.Add(item);
            item.Parent = owner;
            OnChanged();
        }

        public void AddRange(BaseItem[] range)
        {
            foreach (BaseItem item in range) Add(item);
        }

        public void RemoveRange(BaseItem[] range)
        {
            foreach (BaseItem item in range)
            {
                if (items.Remove(item)) item.Parent = null;
            }
            OnChanged();
        }

        private void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }
    }

    public class CheckBoxItem : BaseItem
    {
        public bool Checked { get; set; }
    }

    public class SideBarPanelItem : BaseItem
    {
        public bool EnableScrollButtons { get; set; }
        public eSideBarLayoutType LayoutType { get; set; }
    }

    /// <summary>Shows the check box items of its panels as a row of check boxes, in their order.</summary>
    public class SideBar : FlowLayoutPanel
    {
        private readonly BaseItem panels = new BaseItem();
        private bool showing;

        public SideBar()
        {
            panels.SubItems.Changed += delegate { ShowItems(); };
        }

        public SubItemsCollection Panels { get { return panels.SubItems; } }
        public SideBarPanelItem ExpandedPanel { get; set; }
        public new eBorderType BorderStyle { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public bool UsingSystemColors { get; set; }

        private void ShowItems()
        {
            showing = true;
            Controls.Clear();
            foreach (BaseItem panel in Panels.All)
            {
                panel.SubItems.Changed -= PanelChanged;
                panel.SubItems.Changed += PanelChanged;
                foreach (BaseItem item in panel.SubItems.All)
                {
                    CheckBoxItem cbi = item as CheckBoxItem;
                    if (cbi == null) continue;
                    CheckBox cb = new CheckBox { Name = cbi.Name, Text = cbi.Text, Checked = cbi.Checked, AutoSize = true };
                    cb.CheckedChanged += delegate
                    {
                        cbi.Checked = cb.Checked;
                        if (!showing) OnMouseCaptureChanged(EventArgs.Empty);
                    };
                    Controls.Add(cb);
                }
            }
            showing = false;
        }

        private void PanelChanged(object sender, EventArgs e)
        {
            ShowItems();
        }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    public class CheckBoxX : CheckBox
    {
        public eDotNetBarStyle Style { get; set; }
        public ItemStyle BackgroundStyle { get; } = new ItemStyle();
        /// <summary>
        /// Setting Text strips the markup tags, so reading it back gives the plain text, for
        /// example "&lt;b&gt;Save&lt;/b&gt;" reads back as "Save".
        /// </summary>
        public override string Text { get { return base.Text; } set { base.Text = Markup.Plain(value); } }
    }

    public class ComboBoxEx : ComboBox
    {
        // owner-drawn like DotNetBar's combo box: draw the item text
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, e.Bounds, e.ForeColor, TextFormatFlags.Left);
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }

    public class DataGridViewX : DataGridView
    {
    }

    public class GroupPanel : Panel
    {
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public ItemStyle Style { get; } = new ItemStyle();
    }
}

namespace DevComponents.Editors
{
    public enum eHorizontalAlignment { Left, Center, Right }

    /// <summary>An int up-down box.</summary>
    public class IntegerInput : NumericUpDown
    {
        public DevComponents.DotNetBar.ItemStyle BackgroundStyle { get; } = new DevComponents.DotNetBar.ItemStyle();
        public eHorizontalAlignment InputHorizontalAlignment { get; set; }
        public bool LockUpdateChecked { get; set; }
        public bool ShowUpDown { get; set; }
        /// <summary>
        /// MinValue and MaxValue pass straight through to Minimum and Maximum, so the decimal range
        /// of NumericUpDown is what Value is clamped against.
        /// </summary>
        public int MinValue { get { return (int)Minimum; } set { Minimum = value; } }
        public int MaxValue { get { return (int)Maximum; } set { Maximum = value; } }
        /// <summary>
        /// Out-of-range values are clamped instead of throwing. With MinValue 0 and MaxValue 10,
        /// setting 15 stores 10 and setting -3 stores 0. The base NumericUpDown.Value setter would
        /// throw ArgumentOutOfRangeException for these.
        /// </summary>
        public new int Value { get { return (int)base.Value; } set { base.Value = Math.Max(Minimum, Math.Min(Maximum, value)); } }
        // DotNetBar's input takes a transparent background; the up-down box keeps its own
        public override Color BackColor { get { return base.BackColor; } set { if (value.A == 255) base.BackColor = value; } }
    }
}
