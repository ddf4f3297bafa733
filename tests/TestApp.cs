/*
 * Shared test helpers. They reload the MariaDB demo database, log in and open the host form,
 * answer modal dialogs from a WinForms timer, and reach private fields and methods by reflection.
 * Tests call Start, which disposes the previous host and resets data, then queue responses with
 * Answer before any step that shows a modal form. ShowDialog blocks the test thread, and only the
 * timer's ticks run inside its message loop. Parallel runs are disabled because the database,
 * _timer and _main are shared.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZnClgl;
using ZnCommon.ZnClass;
using ZnTcProc.MyForm;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// 测试公用：重置演示库、经登录启动主窗体、应答模态窗体、取私有成员
/// </summary>
public static class TestApp
{
    /// <summary>
    /// Includes private and static members, so fields and handlers of the forms can be read or
    /// called.
    /// </summary>
    private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
    private static Timer _timer;
    private static FrmMain _main;

    public static void ResetDb()
    {
        // Feeds ZnClgl.sql from the output directory to the mariadb client on stdin. Closing stdin
        // ends the input so the client exits and WaitForExit returns.
        var p = Process.Start(new ProcessStartInfo("mariadb") { RedirectStandardInput = true, UseShellExecute = false });
        p.StandardInput.Write(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZnClgl.sql")));
        p.StandardInput.Close();
        p.WaitForExit();
        ZnPublicClass.SetStringMess("STRING_MESS");
    }

    /// <summary>
    /// 重置库，以第 iCzy 个操作员登录，打开承载 FrmClMain 的 FrmMain
    /// </summary>
    public static FrmClMain Start(int iCzy = 0, string strMm = "123", string sql = null)
    {
        // Frees the previous test's host form before the database under it is reset.
        _main?.Dispose();
        ResetDb();
        if (sql != null)
        {
            // Extra seed SQL runs after the reset and before login, so the main form loads with
            // it.
            new ZnDatabaseConnection.RunSqlCommon().ExecuteNonQuery(sql);
        }
        // Queued before ShowDialog, which blocks until a tick fills cbCzy and txtMm and presses
        // the accept button.
        Answer(f =>
        {
            Get<ComboBox>(f, "cbCzy").SelectedIndex = iCzy;
            Get<TextBox>(f, "txtMm").Text = strMm;
            Accept(f);
        });
        Assert.Equal(DialogResult.OK, new FrmLogin().ShowDialog());
        _main = new FrmMain("ZnClgl.FrmClMain");
        _main.Show();
        Application.DoEvents();
        // FrmMain hosts FrmClMain as its first control, and DoEvents lets pending load messages
        // run first.
        return (FrmClMain)_main.Controls[0];
    }

    /// <summary>
    /// 依次应答出现的模态窗体；多出的窗体关闭。返回所见窗体的文字（消息框为其消息）
    /// </summary>
    public static List<string> Answer(params Action<Form>[] acts)
    {
        // Only one queue is live at a time, so a new Answer call drops any actions left from the
        // previous one.
        _timer?.Dispose();
        var seen = new List<string>();
        var done = new HashSet<Form>();
        int i = 0;
        _timer = new Timer { Interval = 50 };
        _timer.Tick += (s, e) =>
        {
            // The last modal, visible open form is the innermost of a nested dialog chain.
            Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible);
            // Add returns false for a form already handled, so each form is answered once even
            // though the timer keeps ticking while it stays open.
            if (f == null || !done.Add(f))
            {
                return;
            }
            // A form with a msgbox_text field counts as a message box and contributes its message;
            // any other form contributes its title.
            FieldInfo text = f.GetType().GetField("msgbox_text", All);
            seen.Add(text != null ? (string)text.GetValue(f) : f.Text);
            if (i < acts.Length)
            {
                Action<Form> act = acts[i++];
                // Posting lets the tick return, so the timer keeps answering while the action's
                // own dialog is open.
                f.BeginInvoke((Action)(() => act(f))); //应答中可再弹出模态窗体
            }
            else
            {
                f.Close();
            }
        };
        _timer.Start();
        // The list fills later as ticks run, so read it only after the step that showed the
        // dialogs.
        return seen;
    }

    public static readonly Action<Form> Ok = f => f.DialogResult = DialogResult.OK;

    /// <summary>
    /// 点击对话框的确定按钮
    /// </summary>
    public static void Accept(Form f)
    {
        ((Button)f.AcceptButton).PerformClick();
    }

    public static T Get<T>(object o, string name)
    {
        // Walks the base types because GetField does not return private fields declared in a base
        // class.
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo fi = t.GetField(name, All);
            if (fi != null)
            {
                return (T)fi.GetValue(o);
            }
        }
        throw new MissingFieldException(name);
    }

    public static object Call(object o, string name, params object[] args)
    {
        // Passing a Type calls a static method on it; any other object gets an instance call.
        return (o as Type ?? o.GetType()).GetMethod(name, All).Invoke(o is Type ? null : o, args);
    }

    public static void Click(object form, string name)
    {
        Get<ToolStripItem>(form, name).PerformClick();
        Application.DoEvents();
    }

    /// <summary>
    /// 经查找框选中台号
    /// </summary>
    public static void Select(FrmClMain main, string mc)
    {
        Get<TextBox>(main, "textBox1").Text = mc;
        // Calls the handler directly with a null sender and the Return key, as if Enter were
        // pressed in the search box.
        Call(main, "TextBox1KeyDown", null, new KeyEventArgs(Keys.Return));
    }

    public static ListView[] Lists(FrmClMain main)
    {
        var ht = Get<System.Collections.Hashtable>(main, "_hsTabContListView");
        // Hashtable keys have no order, so the lists are sorted by their tab page's index in its
        // tab control.
        return ht.Keys.Cast<ListView>().OrderBy(lv => ((TabPage)ht[lv]).Parent.Controls.IndexOf((TabPage)ht[lv])).ToArray();
    }

    public static ListViewItem Item(FrmClMain main, string mc)
    {
        // First throws when no list holds an item with that text.
        return Lists(main).SelectMany(lv => lv.Items.Cast<ListViewItem>()).First(it => it.Text == mc);
    }

    /// <summary>
    /// 在台号上弹出右键菜单并点击菜单项
    /// </summary>
    public static void Menu(FrmClMain main, string mc, string name)
    {
        // Selects the table first, so it is current when the menu item's handler runs.
        Select(main, mc);
        var cms = Get<ContextMenuStrip>(main, "contextMenuStrip1");
        cms.Show(Item(main, mc).ListView, 0, 0);
        Click(main, name);
        cms.Close();
    }

    public static object Scalar(string sql)
    {
        var dt = MySql.GetDataTable(sql);
        // Returns null for an empty result; otherwise the first cell with the provider's own type,
        // such as long for a count.
        return dt.Rows.Count > 0 ? dt.Rows[0][0] : null;
    }
}
