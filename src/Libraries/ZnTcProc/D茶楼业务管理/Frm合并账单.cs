/*
 * Dialog that merges another open bill into the chosen table. It lists the mc of each bill except
 * the chosen table's own and except any table already named in a merge row. On OK it inserts a
 * merge row at once, with zxmc as the receiving table and ymmc as the table merged in. This is the
 * same pair that Frm宾客结账 reads when it gathers lines for checkout.
 */
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZnDatabaseConnection;

namespace ZnTcProc.D茶楼业务管理
{
    /// <summary>
    /// 合并账单：另一占用台的账单并入本台
    /// </summary>
    public class Frm合并账单 : Form
    {
        private readonly ListBox lbMc = new ListBox { Location = new Point(20, 20), Size = new Size(230, 200) };

        public Frm合并账单(ListViewItem item, DataTable bills, DataTable merges)
        {
            lbMc.Items.AddRange(bills.Rows.Cast<DataRow>().Select(r => r["mc"].ToString())
                .Where(mc => mc != item.Text && merges.Select(string.Format("zxmc='{0}' or ymmc='{0}'", mc)).Length == 0).ToArray());
            Button bOk = new Button { Text = "确定", Location = new Point(90, 230) };
            Button bCancel = new Button { Text = "取消", Location = new Point(170, 230), DialogResult = DialogResult.Cancel };
            bOk.Click += (s, e) =>
            {
                if (lbMc.SelectedItem == null) return;
                DataRow dr = merges.NewRow();
                dr["zxmc"] = item.Text;
                dr["ymmc"] = lbMc.SelectedItem;
                merges.Rows.Add(dr);
                // The row joins merges before the insert, and RunDataAdd then writes the generated
                // id back into it.
                new RunSqlCommon().RunDataAdd(dr);
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { lbMc, bOk, bCancel });
            Text = "合并账单到 " + item.Text;
            ClientSize = new Size(270, 270);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = bOk;
            CancelButton = bCancel;
        }
    }
}
