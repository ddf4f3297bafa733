/*
 * xUnit tests of the module windows opened from the main toolbar: reservations, sales query,
 * finance, settings, goods, members and shift handover. Each test queues a handler that edits the
 * window's dts tables, presses bSave and reads lblInfo. The test then clicks the toolbar button
 * and, once the module closes, checks the database and the main window.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZnClgl;
using static TestApp;

public class ModuleTests
{
    /// <summary>
    /// Reads the form's dts array by name; i selects one of its tables.
    /// </summary>
    private static DataTable Dt(Form f, int i = 0) => Get<DataTable[]>(f, "dts")[i];

    private static void Save(Form f) => Get<Button>(f, "bSave").PerformClick();

    private static string Info(Form f) => Get<Label>(f, "lblInfo").Text;

    [Fact]
    public void 预订管理_新增与取消预订后台位随之显示()
    {
        FrmClMain main = Start();
        object[] mcs = null;
        Answer(f =>
        {
            DataTable dt = Dt(f);
            // Rows listed before the delete: only B02, since the expired C02 is not shown.
            mcs = dt.Rows.Cast<DataRow>().Select(r => r["mc"]).ToArray();
            Get<Button>(f, "bDel").PerformClick();
            // A null in the first position leaves the key to the column's auto-increment.
            dt.Rows.Add(null, "C01", "赵先生", "13600000000", DateTime.Now.AddHours(2), 1);
            Save(f);
            f.Close();
        });
        Select(main, "A02");
        Item(main, "A02").ListView.Focus(); //焦点在台位图上重建各页
        Click(main, "B预订管理");
        Assert.Equal(new object[] { "B02" }, mcs); //C02 已过期失效
        Assert.Equal(3, Lists(main).Length);
        Assert.Equal(3, Item(main, "C01").ImageIndex);
        Assert.Equal(1, Item(main, "B02").ImageIndex);
    }

    [Fact]
    public void 预订无台号或到店时间被拒绝()
    {
        FrmClMain main = Start();
        var seen = Answer(f =>
        {
            // A row with a table but no arrival time is refused. An arrival time without a table
            // is then refused too, and neither row reaches the database.
            DataRow dr = Dt(f).Rows.Add(null, "C01");
            Save(f);
            dr["mc"] = DBNull.Value;
            dr["ddsj"] = DateTime.Now.AddHours(2);
            Save(f);
            f.Close();
        });
        Click(main, "B预订管理");
        Assert.Equal(2, seen.Count(s => s == "预订须有台号和到店时间。"));
        Assert.Equal(2L, Scalar("select count(*) from ZnClYdjl"));
    }

    [Fact]
    public void 营业查询_默认当天_昨天的结账不计()
    {
        // Seeds one checkout from yesterday (100 / 90) and one from today (60 / 50).
        FrmClMain main = Start(sql: "insert into ZnClJzjl (Hysh, mc, je, ssje, czy, jzsj) values ('H1', 'A01', 100, 90, '01', now() - interval 1 day), ('H2', 'B01', 60, 50, '01', now())");
        string[] s = new string[2];
        Answer(f =>
        {
            s[0] = Info(f);
            // Moving the start back a day and pressing bSave requeries, giving both checkouts: 160
            // / 140.
            Get<DateTimePicker>(f, "dtpKs").Value = DateTime.Today.AddDays(-1);
            Save(f);
            s[1] = Info(f);
            f.Close();
        });
        Click(main, "B营业查询");
        Assert.Equal(new[] { "1 单  金额：60.00  实收：50.00", "2 单  金额：160.00  实收：140.00" }, s);
    }

    [Fact]
    public void 财务管理_记一笔支出后显示余额()
    {
        FrmClMain main = Start();
        string s = null;
        Answer(f =>
        {
            // A 300 expense leaving 200 means the seeded entry nets 500; the count rises from one
            // row to two.
            Dt(f).Rows.Add(null, DateTime.Today, "房租", 0, 300);
            Save(f);
            s = Info(f);
            f.Close();
        });
        Click(main, "B财务管理");
        Assert.Equal("余额：200.00", s);
        Assert.Equal(2L, Scalar("select count(*) from ZnCwzz"));
        // FrmMain places the hosted module as its first control.
        using (var m = new ZnTcProc.MyForm.FrmMain("ZnTcProc.D账务管理.Frm财务管理")) //按名称承载无参构造的模块窗体
        {
            Assert.IsType<ZnTcProc.D账务管理.Frm财务管理>(m.Controls[0]);
        }
    }

    [Fact]
    public void 系统设置_新增房间上台位图_改权限后按钮随之()
    {
        FrmClMain main = Start();
        Answer(f =>
        {
            // Room C03 in state "0" should appear as a free table with icon 1.
            Dt(f, 1).Rows.Add(null, 3, "C03", "茶室价", 1, "0", 3);
            DataRow dr = Dt(f, 3).Rows[0];
            // Removing 营业查询 from the first operator's qx disables that button in the main window.
            dr["qx"] = dr["qx"].ToString().Replace("营业查询,", "");
            Dt(f, 3).Rows[1]["mm"] = "789";
            Save(f);
            f.Close();
        });
        Click(main, "B系统设置");
        Assert.Equal(1, Item(main, "C03").ImageIndex);
        Assert.False(Get<ToolStripItem>(main, "B营业查询").Enabled);
        Assert.NotEqual("789", Scalar("select mm from PM_XTCZY where mszdm = '02'")); //新密码只存散列，仍可登录
        // Operator 1 can log in with 789 because the stored hash was derived from it with a fresh
        // salt.
        Answer(f => { Get<ComboBox>(f, "cbCzy").SelectedIndex = 1; Get<TextBox>(f, "txtMm").Text = "789"; Accept(f); });
        Assert.Equal(DialogResult.OK, new ZnTcProc.MyForm.FrmLogin().ShowDialog());
    }

    [Fact]
    public void 商品管理_新增商品后主窗体商品表含之()
    {
        FrmClMain main = Start();
        Answer(f =>
        {
            Dt(f).Rows.Add(null, "毛峰", "壶", 28);
            Save(f);
            f.Close();
        });
        Click(main, "B商品管理");
        // The main window's productTable is reloaded and includes the new goods.
        Assert.Contains("毛峰", Get<DataTable>(main, "productTable").Rows.Cast<DataRow>().Select(r => r["spmc"]));
    }

    [Fact]
    public void 会员管理_改余额并新增会员()
    {
        FrmClMain main = Start();
        Answer(f =>
        {
            Dt(f).Rows[0]["ye"] = 300;
            Dt(f).Rows.Add(null, "V002", "陈会员");
            Save(f);
            f.Close();
        });
        Click(main, "B会员管理");
        Assert.Equal(300m, Scalar("select ye from ZnHyxx where kh = 'V001'"));
        Assert.Equal("陈会员", Scalar("select xm from ZnHyxx where kh = 'V002'"));
    }

    [Fact]
    public void 前台交班_只计上次交班后本人的结账并记下交班()
    {
        // The last handover was two hours ago. Only the 45 checkout by operator 01 after it
        // counts; the earlier checkout and operator 02's are excluded.
        FrmClMain main = Start(sql: "insert into ZnClJb (czy, jssj, bs, je) values ('01', now() - interval 2 hour, 1, 100);" +
            "insert into ZnClJzjl (Hysh, mc, je, ssje, czy, jzsj) values ('H1', 'A01', 100, 100, '01', now() - interval 3 hour), ('H2', 'B01', 50, 45, '01', now() - interval 1 hour), ('H3', 'C01', 30, 30, '02', now())");
        string[] s = new string[2];
        Answer(f =>
        {
            s[0] = Info(f);
            // Pressing bSave records the handover, so opening the window again shows an empty
            // shift.
            Save(f);
        });
        Click(main, "B前台交班");
        Answer(f =>
        {
            s[1] = Info(f);
            f.Close();
        });
        Click(main, "B前台交班");
        Assert.Equal(new[] { "本班 1 单  实收：45.00", "本班 0 单  实收：0" }, s);
        // The new handover row, Id 2, holds 1 checkout and 45.00.
        Assert.Equal("1,45.00", Scalar("select concat(bs, ',', je) from ZnClJb where Id = 2"));
    }
}
