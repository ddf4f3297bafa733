/*
 * xUnit tests that drive the main front-desk window through the TestApp helpers and check both the
 * screen and the database. They cover opening a bill, adding goods, time-based charges, checkout
 * including a merged table, refusals by table state and counter sales. A typical test calls
 * Start(), optionally with extra SQL, selects a table, queues dialog handlers with Answer and
 * clicks a toolbar button. The strings Answer collects are compared with the expected dialog
 * captions and messages.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZnClgl;
using static TestApp;

public class BillTests
{
    [Fact]
    public void 空台开单_人数为0拒绝_开单后转增加消费()
    {
        FrmClMain main = Start();
        Select(main, "B01");
        // The handlers answer, in order: the open-bill dialog (0 persons refused, then 3 with
        // chkAdd ticked), the refusal message, and the add-consumption window that the ticked box
        // opens.
        var seen = Answer(f =>
        {
            Get<TextBox>(f, "txtRs").Text = "0";
            Accept(f);
            Get<TextBox>(f, "txtRs").Text = "3";
            Get<CheckBox>(f, "chkAdd").Checked = true;
            Accept(f);
        }, Ok, f => f.Close());
        Click(main, "B顾客开单");
        Assert.Equal(new[] { "顾客开单", "人数必须是大于0的数字！", "增加消费 - B01" }, seen);
        // Tag "1" on the list item mirrors the yyzt '1' written to ZnClTable.
        Assert.Equal("1", Item(main, "B01").Tag);
        Assert.Equal("1", Scalar("select yyzt from ZnClTable where mc = 'B01'"));
        DataRow bill = Row("select * from Cl_Hyzdzb where mc = 'B01'");
        Assert.Equal(3, bill["ClZdrs"]);
        Assert.Equal(bill["Syse"], bill["FjmxLx"]);
        // Opening writes a jf line of 20 and a carg line whose ClMxBh points back to the new
        // bill's Id.
        Assert.Equal(20m, Scalar("select Ssje from Cl_Hyzdmx where mc = 'B01' and Flid = 'jf'"));
        Assert.Equal(bill["Id"].ToString(), Scalar("select ClMxBh from Cl_Hyzdmx where mc = 'B01' and Flid = 'carg'"));
        Assert.Equal("人均:3", Get<Label>(main, "PersonsLabel").Text);
    }

    [Fact]
    public void 占用台增加两种商品_数量须大于0()
    {
        FrmClMain main = Start();
        Select(main, "A02");
        var seen = Answer(f =>
        {
            var sp = Get<ComboBox>(f, "cbSp");
            var sl = Get<TextBox>(f, "txtSl");
            // The first Accept uses the preselected product; the later quantity "x" is refused
            // with the message checked below.
            sl.Text = "2";
            Accept(f);
            sp.SelectedIndex = 2;
            sl.Text = "3";
            Accept(f);
            sl.Text = "x";
            Accept(f);
            f.Close();
        }, Ok);
        Click(main, "B增加消费");
        Assert.Equal("请选择商品，数量必须是大于0的数字！", seen[1]);
        // The line already on A02, with quantity 1, comes first, then the new lines with 2 and 3.
        Assert.Equal(new object[] { 1m, 2m, 3m }, Rows("select bsl from Cl_Hyzdmx where mc = 'A02' and LsId > 0 order by BId"));
        Assert.Equal(Scalar("select sum(Ssje) from Cl_Hyzdmx"), Scalar("select ClZdje from Cl_Hyzdzb where mc = 'A02'"));
        Assert.Contains("[账单总额：", Get<Label>(main, "labelX16").Text);
    }

    [Fact]
    public void 两小时前开台按时段计费()
    {
        // 119 minutes fit in two one-hour blocks counted from the start, each priced by the clock
        // hour it begins in: 10 up to hour 7, 15 up to 17, 20 later. A start at 17:30 expects 15 +
        // 20 = 35.
        DateTime t = DateTime.Now.AddMinutes(-119);
        Start(sql: string.Format("update Cl_Hyzdmx set KssjTime = '{0:yyyy-MM-dd HH:mm:ss}' where ClMxBh = '1'", t));
        Func<int, decimal> price = h => h <= 7 ? 10 : h <= 17 ? 15 : 20;
        Assert.Equal(price(t.Hour) + price(t.AddHours(1).Hour), Scalar("select Yfje from Cl_Hyzdmx where ClMxBh = '1'"));
    }

    [Fact]
    public void 计时规则_免费分钟_上限_四舍五入与抹零()
    {
        // The line starts at 10:00 under charge type T2, and the charge is computed for 13:05, 185
        // minutes later.
        FrmClMain main = Start(sql: "update Cl_Hyzdzb set FjmxLx = 'T2'; update Cl_Hyzdmx set KssjTime = '2026-01-01 10:00' where ClMxBh = '1'");
        DataRow type = Get<DataTable>(main, "chargeTypeTable").Select("LbBh = 'T2'")[0];
        DataRow line = Get<DataTable>(main, "memberBillDetailTable").Select("ClMxBh = '1'")[0];
        Func<object> charge = () =>
        {
            Call(main, "CalculateRoomCharges", new DateTime(2026, 1, 1, 13, 5, 0), "A02");
            return line["Yfje"];
        };
        Assert.Equal(120m, charge()); //免 10 分钟后 12 个 15 分钟，每个 10 元
        // With FpSj at 0 no minutes are free: 185 / 15 = 12.33, rounded up to 13 units, gives 130.
        type["FpSj"] = 0;
        Assert.Equal(130m, charge());
        // Scsxj 100 caps the result at 100 while Scsx is still true.
        type["Scsxj"] = 100;
        Assert.Equal(100m, charge());
        type["Scsx"] = false;
        type["FpSj"] = 10;
        type["Fum"] = "07:00,17:59,1,41.3"; //每 15 分钟 10.33
        // 12 units × 10.33 = 123.96, rounded to 124 while Zhecd is true.
        Assert.Equal(124m, charge());
        type["Zhecd"] = false;
        // With Zhecd false the exact 123.96 is kept.
        Assert.Equal(123.96m, charge());
        type["Zhjm"] = true;
        // With Zhjm true the fraction is dropped, giving 123.
        Assert.Equal(123m, charge());
        type["Fum"] = "11:00,17:59,1,41.3"; //10、11 点不在任何时段，12:00 起 5 个 15 分钟
        // The charge runs on a worker thread, so BindingSource notifications are switched off; the
        // 5-second wait fails the test if the calculation does not finish.
        Get<BindingSource>(main, "memberBillBindingSource").RaiseListChangedEvents = false;
        Assert.True(System.Threading.Tasks.Task.Run(charge).Wait(5000));
        // 5 units × 10.33 = 51.65, cut to 51 by Zhjm.
        Assert.Equal(51m, line["Yfje"]);
    }

    [Fact]
    public void 结账含并入台_实收不足拒绝_结账后各台空闲()
    {
        // Seeds B01 as occupied with one 48 tea line and merges it into A02 through ZnClZdhb, so
        // checkout on A02 has to cover both tables.
        FrmClMain main = Start(sql: "update ZnClTable set yyzt = '1' where mc = 'B01';" +
            "insert into Cl_Hyzdzb (mc, ZdZt, FjmxLx, Hysh, KssjTime) values ('B01', '占用中', '不优惠', 'HY0002', now());" +
            "insert into Cl_Hyzdmx (mc, Hysh, Flid, bsl, Ysj, Yfje, Ssje) values ('B01', 'HY0002', '茶水', 1, 48, 48, 48);" +
            "insert into ZnClZdhb (zxmc, ymmc) values ('A02', 'B01')");
        Select(main, "A02");
        decimal total = 0;
        var seen = Answer(f =>
        {
            // Read inside the dialog, when the detail table holds only A02's and B01's lines.
            total = (decimal)Scalar("select sum(Ssje) from Cl_Hyzdmx");
            var ss = Get<TextBox>(f, "txtSs");
            // One below the total is refused; two above it is accepted with 2.00 change.
            ss.Text = (total - 1).ToString();
            Accept(f);
            ss.Text = (total + 2).ToString();
            Assert.Equal("找零：2.00", Get<Label>(f, "lblZl").Text);
            Accept(f);
        }, Ok);
        Click(main, "B宾客结账");
        Assert.Equal(new[] { "账单处理", "实收金额不足！" }, seen);
        // The checkout record names both tables and stores the total and the amount paid.
        Assert.Equal(new object[] { "A02,B01", total, total + 2 }, Row("select mc, je, ssje from ZnClJzjl").ItemArray);
        Assert.Equal(new object[] { "0", "0" }, Rows("select yyzt from ZnClTable where mc in ('A02', 'B01')"));
        // Bills, lines and merge rows of both tables are all deleted.
        Assert.Empty(Rows("select Id from Cl_Hyzdzb union all select BId from Cl_Hyzdmx union all select BId from ZnClZdhb"));
        Assert.Equal(new object[] { "0", "0" }, new[] { Item(main, "A02").Tag, Item(main, "B01").Tag });
    }

    [Fact]
    public void 开单_消费_结账对台位状态的拒绝()
    {
        FrmClMain main = Start();
        // A02 is occupied and A01 free, so opening a bill on A02, then adding to or checking out
        // A01, are each refused with the state shown.
        Select(main, "A02");
        var seen = Answer();
        Click(main, "B顾客开单");
        Select(main, "A01");
        Click(main, "B增加消费");
        Click(main, "B宾客结账");
        Application.DoEvents();
        Assert.Equal(new[] { "此包房【1】非空闲状态不可开单消费！", "此包房【0】非使用状态不可增加消费！", "桌台是0状态，不允许结账。" }, seen);
        // The refusals leave only the one seeded bill.
        Assert.Equal(1L, Scalar("select count(*) from Cl_Hyzdzb"));
    }

    [Fact]
    public void 吧台销售_实收不足拒绝_收款后记为结账记录()
    {
        FrmClMain main = Start();
        var seen = Answer(f =>
        {
            // Two of product 1 come to 96, so its unit price is 48; paying 90 is refused and 100
            // is accepted.
            Get<ComboBox>(f, "cbSp").SelectedIndex = 1;
            Get<TextBox>(f, "txtSl").Text = "2";
            f.Controls.OfType<Button>().First(b => b.Text == "添加").PerformClick();
            Get<TextBox>(f, "txtSs").Text = "90";
            Accept(f);
            Get<TextBox>(f, "txtSs").Text = "100";
            Accept(f);
        }, Ok);
        Click(main, "B吧台销售");
        Assert.Equal(new[] { "吧台销售", "实收金额不足！" }, seen);
        Assert.Equal(new object[] { "吧台", 96m, 100m }, Row("select mc, je, ssje from ZnClJzjl").ItemArray);
        Assert.Equal(2L, Scalar("select count(*) from Cl_Hyzdmx"));
    }

    private static DataRow Row(string sql)
    {
        // Returns the first row of the result; an empty result throws IndexOutOfRangeException.
        return ZnCommon.ZnClass.MySql.GetDataTable(sql).Rows[0];
    }

    private static object[] Rows(string sql)
    {
        // Returns the first column of every row, in result order.
        return ZnCommon.ZnClass.MySql.GetDataTable(sql).Rows.Cast<DataRow>().Select(r => r[0]).ToArray();
    }
}
