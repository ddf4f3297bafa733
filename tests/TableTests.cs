/*
 * xUnit tests for the table context-menu actions of FrmClMain. Each test can seed the reset
 * database with extra SQL, queues dialog answers with Answer before calling Menu, then checks list
 * item Tag and ImageIndex against rows read back with Scalar. Answer must come first because the
 * menu handlers open modal dialogs that block until the timer answers them.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZnClgl;
using static TestApp;

public class TableTests
{
    [Fact]
    public void 更换餐台_账单明细合并移到空台()
    {
        // The seeded ZnClZdhb row names A02 in zxmc, so moving A02 must rewrite that table too, as
        // the union query below checks.
        FrmClMain main = Start(sql: "insert into ZnClZdhb (zxmc, ymmc) values ('A02', 'B01')");
        Answer(f => { Get<ListBox>(f, "lbMc").Text = "C01"; Accept(f); });
        Menu(main, "A02", "B更换餐台");
        // Tag holds yyzt as text, so A02 must read "0" after the move and C01 "1".
        Assert.Equal(new[] { "0", "1" }, new[] { Item(main, "A02").Tag, Item(main, "C01").Tag });
        Assert.Equal("0,1", Scalar("select group_concat(yyzt order by mc) from ZnClTable where mc in ('A02', 'C01')"));
        // The union over both bill tables and ZnClZdhb, with distinct, yields just "C01" only when
        // no row still names A02 or any other table.
        Assert.Equal("C01", Scalar("select group_concat(distinct mc) from (select mc from Cl_Hyzdzb union all select mc from Cl_Hyzdmx union all select zxmc from ZnClZdhb) t"));
        Assert.Equal("C01", Get<System.Data.DataTable>(main, "mergedBillTable").Rows[0]["zxmc"]);
        Select(main, "C01");
        Assert.Equal(2, Get<DataGridView>(main, "myC1FlexGrid1").Rows.Count);
    }

    [Fact]
    public void 取消开单_确认后台空闲账单删除()
    {
        FrmClMain main = Start();
        // Ok sets DialogResult to OK, which confirms the question box, and seen records its
        // message.
        var seen = Answer(Ok);
        Menu(main, "A02", "M取消开单");
        Assert.Equal(new[] { "确认要取消[A02]开单吗？" }, seen);
        Assert.Equal("0", Item(main, "A02").Tag);
        // concat_ws joins yyzt with the row counts of both bill tables, so "0 0 0" means the table
        // is free and its bill rows are gone.
        Assert.Equal("0 0 0", Scalar("select concat_ws(' ', yyzt, (select count(*) from Cl_Hyzdzb), (select count(*) from Cl_Hyzdmx)) from ZnClTable where mc = 'A02'"));
    }

    [Fact]
    public void 合并账单_列出未合并的其他开单台并记入合并表()
    {
        // B01 and C01 are both open, but C01 is already merged into A02, so only B01 should be
        // offered.
        FrmClMain main = Start(sql: "insert into Cl_Hyzdzb (mc, ZdZt) values ('B01', '占用中'), ('C01', '占用中'); update ZnClTable set yyzt = '1' where mc in ('B01', 'C01'); insert into ZnClZdhb (zxmc, ymmc) values ('A02', 'C01')");
        object[] mcs = null;
        // The list items are captured before index 0 is picked, so the assertion sees exactly what
        // the dialog offered.
        Answer(f => { var lb = Get<ListBox>(f, "lbMc"); mcs = lb.Items.Cast<object>().ToArray(); lb.SelectedIndex = 0; Accept(f); });
        Menu(main, "A02", "S合并账单");
        Assert.Equal(new object[] { "B01" }, mcs);
        // The row written by the merge is expected at BId 2, after the seeded row.
        Assert.Equal("A02 B01", Scalar("select concat_ws(' ', zxmc, ymmc) from ZnClZdhb where BId = 2"));
        Assert.Equal(2, Get<System.Data.DataTable>(main, "mergedBillTable").Rows.Count);
    }

    [Fact]
    public void 餐台状态_脏台设为可供()
    {
        FrmClMain main = Start();
        Answer(f => { Get<ComboBox>(f, "cbZt").SelectedIndex = 0; Accept(f); });
        Menu(main, "A03", "B餐台状态");
        // Tag is a string and ImageIndex an int, hence the object array.
        Assert.Equal(new object[] { "0", 1 }, new[] { Item(main, "A03").Tag, Item(main, "A03").ImageIndex });
        Assert.Equal("0", Scalar("select yyzt from ZnClTable where mc = 'A03'"));
    }

    [Fact]
    public void 打印清单_显示打印预览()
    {
        // seq_1_to_45 is a MariaDB Sequence engine table yielding 45 rows, so A02 gains 45 detail
        // rows.
        FrmClMain main = Start(sql: "insert into Cl_Hyzdmx (mc, Flid) select 'A02', '茶水' from seq_1_to_45");
        var pages = new int[2];
        Answer(f =>
        {
            var doc = ((PrintPreviewDialog)f).Document; //预览后再打印，仍是两页
            for (int i = 0; i < 2; i++)
            {
                // Each pass installs a fresh controller, so its page info covers only that run.
                var c = new System.Drawing.Printing.PreviewPrintController();
                doc.PrintController = c;
                doc.Print();
                pages[i] = c.GetPreviewPageInfo().Length;
            }
            f.Close();
        });
        Menu(main, "A02", "B打印清单");
        Assert.Equal(new[] { 2, 2 }, pages);
    }

    [Fact]
    public void 修改登记_改人数后保存()
    {
        FrmClMain main = Start();
        Select(main, "A02");
        string total = Get<Label>(main, "TotalLabel").Text;
        // The first dialog gets txtRs 5. The second dialog, opened while answering the first, gets
        // txtYfcje 50.
        Answer(f => { Get<TextBox>(f, "txtRs").Text = "5"; Accept(f); }, f => { Get<TextBox>(f, "txtYfcje").Text = "50"; Accept(f); });
        Menu(main, "A02", "B修改登记");
        Assert.Equal(5, Scalar("select ClZdrs from Cl_Hyzdzb where mc = 'A02'"));
        // 2L because a count(*) from MySQL comes back as a 64-bit integer.
        Assert.Equal(new object[] { "人均:5", total, 2L }, new object[] { Get<Label>(main, "PersonsLabel").Text, Get<Label>(main, "TotalLabel").Text, Scalar("select count(*) from Cl_Hyzdmx") });
        Menu(main, "A02", "B修改登记");
        // The second opening is closed unanswered by the still-running timer, because both queued
        // answers are used up.
        Assert.Equal("茶水 38.00,jf 50.00", Scalar("select group_concat(concat_ws(' ', Flid, Ssje) order by BId) from Cl_Hyzdmx"));
        Assert.Equal(2, Get<System.Data.DataTable>(main, "memberBillDetailTable").Rows.Count);
    }

    [Fact]
    public void 拒绝_未选台_未开单台_已开单台设状态()
    {
        FrmClMain main = Start();
        string[] items = { "B修改登记", "B更换餐台", "M取消开单", "S合并账单" };
        var seen = Answer();
        // Each action runs first with no table selected, then on A01, and every refusal box adds
        // one message to seen in order.
        foreach (string m in items) Click(main, m);
        foreach (string m in items) Menu(main, "A01", m);
        Assert.Equal(Enumerable.Repeat("请选择桌号。", 4).Concat(new[] { "桌台是0状态，不允许操作。", "桌台是0状态，不允许操作。", "该桌台未开单，去开单合并账单。", "该桌台未开单，去开单合并账单。" }), seen);
        seen = Answer(f => { Get<ComboBox>(f, "cbZt").SelectedIndex = 0; Accept(f); f.Close(); });
        Menu(main, "A02", "B餐台状态");
        // The first entry is the status dialog's own title, the second the refusal box shown over
        // it.
        Assert.Equal(new[] { "餐台状态", "该桌台已开单，不能更改状态。" }, seen);
        Assert.Equal(new object[] { "0", "1" }, new[] { Item(main, "A01").Tag, Item(main, "A02").Tag });
        // Confirms nothing changed: every yyzt in BId order, then the row counts of Cl_Hyzdzb,
        // Cl_Hyzdmx and ZnClZdhb.
        Assert.Equal("0,1,8,0,0,7,0,0 1 2 0", Scalar("select concat_ws(' ', group_concat(yyzt order by BId), (select count(*) from Cl_Hyzdzb), (select count(*) from Cl_Hyzdmx), (select count(*) from ZnClZdhb)) from ZnClTable"));
    }
}
