/*
 * xUnit tests of the main board and of start-up. They cover area tabs, table icons and status
 * counts, a refused login, and the database-failure message and error mail. Further tests check
 * status filters, icon size, details shown for a selected table, buttons disabled by permissions,
 * and the fee helpers AddHourFee and CalculateFee called by name through Call.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;
using ZnClgl;
using static TestApp;

public class BoardTests
{
    [Fact]
    public void 登录后主窗体显示各区域台位与状态统计()
    {
        FrmClMain main = Start();
        var tabs = Get<DevComponents.DotNetBar.TabControl>(main, "tabControl1");
        Assert.Equal(new[] { "大厅", "包房", "茶室" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
        Assert.Equal(new[] { "A01", "A02", "A03" }, Lists(main)[0].Items.Cast<ListViewItem>().Select(i => i.Text));
        // Expected icons: 1 for free A01, 2 for occupied A02, 0 for A03; below, B02 with a valid
        // reservation shows 3 and B03 shows 4.
        Assert.Equal(new[] { 1, 2, 0 }, Lists(main)[0].Items.Cast<ListViewItem>().Select(i => i.ImageIndex));
        Assert.Equal(3, Item(main, "B02").ImageIndex); //有效预订
        Assert.Equal(4, Item(main, "B03").ImageIndex);
        // 8 tables with 1 occupied gives an occupancy of 1 / 8 = 12.50％.
        Assert.Equal(new[] { "8", "4", "1", "1", "1", "1", "12.50％" }, new[] { "TableCount", "FreeCount", "OccupiedCount", "ReservedCount", "DisabledCount", "DirtyCount", "Occupancy" }.Select(n => Get<Label>(main, n + "Label").Text));
        // Loading the board marks C02's past reservation 失效.
        Assert.Equal("失效", Scalar("select bz from ZnClYdjl where mc = 'C02'"));
    }

    [Fact]
    public void 密码错误不能登录()
    {
        ResetDb();
        var login = new ZnTcProc.MyForm.FrmLogin();
        var seen = Answer(f =>
        {
            Get<TextBox>(f, "txtMm").Text = "000";
            Accept(f);
            // A wrong password keeps the dialog open; closing it afterwards makes ShowDialog
            // return Cancel.
            Assert.True(f.Visible);
            f.Close();
        });
        Assert.Equal(DialogResult.Cancel, login.ShowDialog());
        Assert.Contains("密码错误！", seen);
    }

    [Fact]
    public void 数据库不通提示_未处理异常经邮件报告()
    {
        ResetDb();
        // Nothing on localhost port 1 accepts a MySQL connection, so IsDataConnection must fail
        // and report it.
        ZnCommon.ZnClass.ZnPublicClass.StringMess = "Server=localhost;Port=1;Database=zncl";
        var seen = Answer();
        Assert.False(new ZnDatabaseConnection.RunSqlCommon().IsDataConnection());
        // Minimal SMTP server on loopback port 25 that records every line the client sends; the
        // report mailed by MailBug is expected to arrive here.
        var smtp = new TcpListener(IPAddress.Loopback, 25);
        smtp.Start();
        Task<string> mail = Task.Run(() =>
        {
            using (TcpClient c = smtp.AcceptTcpClient())
            {
                var r = new StreamReader(c.GetStream());
                var w = new StreamWriter(c.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                string body = "";
                bool data = false;
                w.WriteLine("220 zncl");
                // Each command gets 250 except DATA, which gets 354. After DATA, message lines get
                // no reply until the lone "." that ends them. QUIT ends the loop and is answered
                // with 221.
                for (string l = r.ReadLine(); l != null && !l.StartsWith("QUIT"); l = r.ReadLine())
                {
                    body += l + "\n";
                    if (l.StartsWith("DATA"))
                    {
                        data = true;
                        w.WriteLine("354 go");
                    }
                    else if (!data || l == ".")
                    {
                        data = false;
                        w.WriteLine("250 ok");
                    }
                }
                w.WriteLine("221 bye");
                return body;
            }
        });
        // SmtpClient.Send is synchronous and MailBug runs before the message box, so the listener
        // can be stopped right after this call.
        ZnCommon.ZnClass.ZnMenuClass.ApplicationThreadException(null, new ThreadExceptionEventArgs(new InvalidOperationException("boom")));
        smtp.Stop();
        // The body carries the exception's ToString(), which begins with its type name and
        // message.
        Assert.Contains("System.InvalidOperationException: boom", mail.Result);
        Assert.StartsWith("数据库连接失败", seen[0]);
        Assert.Equal("boom", seen[1]);
    }

    [Fact]
    public void 状态过滤与图标大小()
    {
        FrmClMain main = Start();
        // Filters: 显示占用 keeps only A02 and 显示停用 only B03; buttonX1 later shows all 8 tables again.
        Click(main, "B显示占用");
        Assert.Equal(new[] { "A02" }, Lists(main).SelectMany(lv => lv.Items.Cast<ListViewItem>()).Select(i => i.Text));
        Click(main, "B显示停用");
        Assert.Equal(new[] { "B03" }, Lists(main).SelectMany(lv => lv.Items.Cast<ListViewItem>()).Select(i => i.Text));
        Click(main, "B小图标");
        // Small icons swap the lists' LargeImageList to imageList3.
        Assert.Same(Get<ImageList>(main, "imageList3"), Lists(main)[0].LargeImageList);
        Get<Button>(main, "buttonX1").PerformClick();
        Assert.Equal(8, Lists(main).Sum(lv => lv.Items.Count));
    }

    [Fact]
    public void 查找选中占用台显示账单与明细_再选空台清空()
    {
        FrmClMain main = Start();
        Call(main, "FrmClMainKeyDown", null, new KeyEventArgs(Keys.F12));
        Select(main, "A02");
        Assert.True(Item(main, "A02").Selected);
        Assert.Equal("大厅 A02", Get<Label>(main, "labelX2").Text);
        Assert.Equal("人均:2", Get<Label>(main, "PersonsLabel").Text);
        Assert.Equal("T1", Get<Label>(main, "ChargeTypeLabel").Text);
        Assert.Equal("25小时0分钟", Call(main, "GetTimeJg", DateTime.Now.AddHours(-25))); //过夜不丢整天
        // A02's two detail lines are in the grid; selecting free B01 then empties the labels and
        // the grid.
        Assert.Equal(2, Get<DataGridView>(main, "myC1FlexGrid1").Rows.Count);
        Assert.StartsWith("A02 : [消费累加：", Get<Label>(main, "labelX16").Text);
        Select(main, "B01");
        Assert.Equal("包房 B01", Get<Label>(main, "labelX2").Text);
        Assert.Equal("", Get<Label>(main, "PersonsLabel").Text);
        Assert.Equal(0, Get<DataGridView>(main, "myC1FlexGrid1").Rows.Count);
    }

    [Fact]
    public void 无权限的操作员按钮禁用()
    {
        // Start(1, "456") is expected to log in an operator whose qx lacks 系统设置 and 取消开单.
        FrmClMain main = Start(1, "456");
        Assert.False(Get<ToolStripItem>(main, "B系统设置").Enabled);
        Assert.False(Get<ToolStripItem>(main, "M取消开单").Enabled);
        Assert.True(Get<ToolStripItem>(main, "B顾客开单").Enabled);
    }

    [Fact]
    public void 计时规则_整时段与分钟间隔()
    {
        DateTime t = new DateTime(2026, 1, 1, 10, 0, 0);
        decimal je = 0;
        // Period fields: start, end, hours per block and price per block; from 10:00, AddHourFee
        // adds one 2-hour block and 60.
        string[] period = { "07:00", "17:59", "2", "60" };
        // The assertions read the updated time and fee back out of the args array.
        object[] args = { t, je, period };
        Call(typeof(FrmClMain), "AddHourFee", args);
        Assert.Equal(new object[] { t.AddHours(2), 60m }, args.Take(2));
        // The first whole block is 60, plus 15 minutes at 60 per 120 minutes = 7.5, giving 67.5
        // and a time 2 h 15 min later; the return value must be 1.
        args = new object[] { 0, true, 15, false, t, 0m, period };
        Assert.Equal(1, Call(typeof(FrmClMain), "CalculateFee", args)); //首段整段计，再加 15 分钟
        Assert.Equal(new object[] { t.AddHours(2).AddMinutes(15), 67.5m }, args.Skip(4).Take(2));
        // Half an hour at the same rate: 60 × 30 / 120 = 15.
        args = new object[] { 1, true, 15, true, t, 0m, period };
        Call(typeof(FrmClMain), "CalculateFee", args); //半小时计
        Assert.Equal(new object[] { t.AddMinutes(30), 15m }, args.Skip(4).Take(2));
    }
}
