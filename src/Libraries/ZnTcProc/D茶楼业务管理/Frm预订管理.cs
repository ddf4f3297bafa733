/*
 * Reservation editor over ZnClYdjl: it swaps the text mc column for a drop-down of table names and
 * refuses to save while any row lacks mc or ddsj.
 */
using System.Data;
using System.Windows.Forms;
using SkqExtensions;
using ZnCommon.MyForm;

namespace ZnTcProc.D茶楼业务管理
{
    /// <summary>
    /// 预订管理：有效预订的新增与取消（删行）
    /// </summary>
    public class Frm预订管理 : FrmGridEdit
    {
        /// <summary>
        /// Rows with a NULL bz are also left out, since NULL &lt;&gt; '失效' is not true in SQL.
        /// </summary>
        public Frm预订管理(DataTable rooms) : base("预订管理", null, "select * from ZnClYdjl where bz <> '失效' order by ddsj")
        {
            int i = dgvs[0].Columns["mc"].Index;
            dgvs[0].Columns.RemoveAt(i);
            // The same index and DataPropertyName keep the column in place and bound to mc; only
            // table names from rooms can be picked.
            dgvs[0].Columns.Insert(i, new DataGridViewComboBoxColumn { Name = "mc", DataPropertyName = "mc", DataSource = rooms, DisplayMember = "mc", ValueMember = "mc" });
        }

        protected override void Save()
        {
            if (dts[0].Select("mc is null or ddsj is null").Length > 0)
            {
                SkqMess.Message("预订须有台号和到店时间。");
                return;
            }
            base.Save();
        }
    }
}
