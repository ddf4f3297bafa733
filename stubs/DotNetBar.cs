// 替代品：商业控件库 DevComponents.DotNetBar 的最小替身，只含本程序用到的成员，基于 WinForms 控件。
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eEventSource { Code, Mouse, Keyboard }

    public class TabStripTabChangedEventArgs : EventArgs
    {
        public TabStripTabChangedEventArgs(TabItem oldTab, TabItem newTab, eEventSource source)
        {
            OldTab = oldTab;
            NewTab = newTab;
            EventSource = source;
        }

        public TabItem OldTab { get; }
        public TabItem NewTab { get; }
        public eEventSource EventSource { get; }
    }

    public class TabControlPanel : Panel
    {
    }

    public class TabItem : TabPage
    {
        private Control _attachedControl;

        public Control AttachedControl
        {
            get { return _attachedControl; }
            set
            {
                _attachedControl = value;
                value.Dock = DockStyle.Fill;
                Controls.Add(value);
            }
        }
    }

    public class TabControl : System.Windows.Forms.TabControl
    {
        public TabControl()
        {
            Tabs = new TabItemCollection(this);
        }

        public TabItemCollection Tabs { get; }

        public new TabItem SelectedTab
        {
            get { return (TabItem)base.SelectedTab; }
            set { base.SelectedTab = value; }
        }

        public event EventHandler<TabStripTabChangedEventArgs> SelectedTabChanged;

        public TabItem CreateTab(string text)
        {
            TabItem tab = new TabItem { Text = text, AttachedControl = new TabControlPanel() };
            TabPages.Add(tab);
            return tab;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            // In this stub OldTab is always null and EventSource always Code, whereas DotNetBar
            // passes the previously selected tab in OldTab.
            SelectedTabChanged?.Invoke(this, new TabStripTabChangedEventArgs(null, SelectedTab, eEventSource.Code));
        }

        public class TabItemCollection
        {
            private readonly TabControl _owner;

            internal TabItemCollection(TabControl owner)
            {
                _owner = owner;
            }

            public TabItem this[int index] => (TabItem)_owner.TabPages[index];

            public int Count => _owner.TabPages.Count;

            public void Add(TabItem tab) => _owner.TabPages.Add(tab);

            public void Clear()
            {
                if (_owner.Contains(_owner.GetContainerControl()?.ActiveControl))
                {
                    _owner.Select(); //焦点在将移去的页内时先移到页签上
                }
                _owner.TabPages.Clear();
            }
        }
    }

    /// <summary>显示自身 Text 的面板</summary>
    public class PanelEx : Panel
    {
        public PanelEx()
        {
            ResizeRedraw = true;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }

    public class LabelX : Label
    {
    }

    public class ButtonItem : ToolStripMenuItem
    {
    }

    /// <summary>带下拉项的按钮：有子项时单击弹出子项菜单</summary>
    public class ButtonX : Button
    {
        private readonly ContextMenuStrip _menu = new ContextMenuStrip();

        public ToolStripItemCollection SubItems => _menu.Items;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (SubItems.Count > 0)
            {
                _menu.Show(this, new Point(0, Height));
            }
        }
    }

    public class Bar : ToolStrip
    {
    }

    public class ExpandableSplitter : Splitter
    {
    }
}
