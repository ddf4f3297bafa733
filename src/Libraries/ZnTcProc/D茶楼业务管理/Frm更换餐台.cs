/*
 * Dialog that moves a bill to another table: it lists tables whose yyzt is '0', ordered by LbId
 * then px, and on OK writes the chosen mc into the bill row. Nothing is written to the database
 * here.
 */
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using ZnCommon.ZnClass;

namespace ZnTcProc.D茶楼业务管理
{
    /// <summary>
    /// 更换餐台：选一空闲台，写入账单的 mc
    /// </summary>
    public class Frm更换餐台 : Form
    {
        /// <summary>
        /// The query runs when the form is created, so the list shows table status as of that
        /// moment.
        /// </summary>
        private readonly ListBox lbMc = new ListBox { Location = new Point(20, 20), Size = new Size(230, 200), DisplayMember = "mc", DataSource = MySql.GetDataTable("select mc from ZnClTable where yyzt='0' order by LbId, px") };

        public Frm更换餐台(DataRow bill)
        {
            Button bOk = new Button { Text = "确定", Location = new Point(90, 230) };
            Button bCancel = new Button { Text = "取消", Location = new Point(170, 230), DialogResult = DialogResult.Cancel };
            bOk.Click += (s, e) =>
            {
                if (lbMc.SelectedItem == null) return;
                // lbMc.Text is the DisplayMember value, i.e. the selected mc.
                bill["mc"] = lbMc.Text;
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { lbMc, bOk, bCancel });
            Text = "更换餐台 " + bill["mc"];
            ClientSize = new Size(270, 270);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = bOk;
            CancelButton = bCancel;
        }
    }
}
