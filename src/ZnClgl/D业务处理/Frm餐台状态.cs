/*
 * Dialog that sets a table's status to 可供, 脏台 or 停用. The ListViewItem's Tag holds the status code.
 * "087" maps list positions 0, 1 and 2 to codes 0, 8 and 7, and "01678" picks the two-character
 * label for the current code. OK is refused while the table has a bill. Otherwise the room row is
 * updated in the database, and the item's Tag and image follow it.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SkqExtensions;
using ZnDatabaseConnection;

namespace ZnClgl.D业务处理
{
    /// <summary>
    /// 餐台状态：设为可供、脏台或停用（占用、预订由开单与预订而来）
    /// </summary>
    public class Frm餐台状态 : Form
    {
        private readonly ComboBox cbZt = new ComboBox { Location = new Point(90, 55), Width = 150, DropDownStyle = ComboBoxStyle.DropDownList, Items = { "可供", "脏台", "停用" } };

        public Frm餐台状态(DataTable rooms, ListViewItem item, DataTable bills, DataTable lines)
        {
            string zt = item.Tag.ToString();
            // A code other than 0, 8 or 7, such as an occupied table's, gives -1 and leaves
            // nothing selected.
            cbZt.SelectedIndex = "087".IndexOf(zt);
            Button bOk = new Button { Text = "确定", Location = new Point(90, 95) };
            Button bCancel = new Button { Text = "取消", Location = new Point(170, 95), DialogResult = DialogResult.Cancel };
            bOk.Click += (s, e) =>
            {
                if (bills.Select(string.Format("mc='{0}'", item.Text)).Length > 0)
                {
                    SkqMess.Message("该桌台已开单，不能更改状态。");
                    return;
                }
                if (cbZt.SelectedIndex < 0) return;
                // E.g. choosing 停用 (index 2) stores code "7".
                zt = "087"[cbZt.SelectedIndex].ToString();
                // rooms must hold a row for this table; [0] takes the first match.
                DataRow dr = rooms.Select(string.Format("mc='{0}'", item.Text))[0];
                dr["yyzt"] = zt;
                new RunSqlCommon().RunDataEdit(dr);
                item.Tag = zt;
                item.ImageIndex = FrmClMain.GetListViewImageIndex(zt);
                DialogResult = DialogResult.OK;
            };
            // Code 6 is at position 2 in "01678", so Substring(4, 2) gives 预订; a code missing from
            // "01678" gives a negative start, and Substring throws.
            Controls.AddRange(new Control[] { new Label { Text = "餐台 " + item.Text + "：" + "可供占用预订停用脏台".Substring("01678".IndexOf(zt) * 2, 2), Location = new Point(20, 23), Width = 220 }, new Label { Text = "设为", Location = new Point(20, 58), Width = 60 }, cbZt, bOk, bCancel });
            Text = "餐台状态";
            ClientSize = new Size(270, 135);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = bOk;
            CancelButton = bCancel;
        }
    }
}
