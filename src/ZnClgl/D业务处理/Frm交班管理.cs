/*
 * Shift handover: lists the current operator's checkouts made after the end of that operator's
 * last ZnClJb shift, or after the query's fallback start when there is none. The form shows their
 * count and paid total; 交班 inserts a ZnClJb row from those figures and closes the dialog.
 */
using System.Windows.Forms;
using SkqExtensions;
using ZnCommon.MyForm;
using ZnCommon.ZnClass;
using ZnDatabaseConnection;

namespace ZnClgl.D业务处理
{
    /// <summary>
    /// 前台交班：本操作员自上次交班结束以来的结账，记下交班
    /// </summary>
    public class Frm交班管理 : FrmGridEdit
    {
        public Frm交班管理() : base("前台交班", null, string.Format("select * from ZnClJzjl where czy = '{0}' and jzsj > (select ifnull(max(jssj), '2000-01-01') from ZnClJb where czy = '{0}') order by jzsj", ZnPublicClass.StrCzy))
        {
            dgvs[0].ReadOnly = true;
            bAdd.Visible = bDel.Visible = false;
            bSave.Text = "交班";
            lblInfo.Text = string.Format("本班 {0} 单  实收：{1}", dts[0].Rows.Count, dts[0].Compute("sum(ssje)", "").GetValueDecimal());
        }

        protected override void Save()
        {
            // Count and total come from the rows loaded when the form opened; kssj is the
            // operator's previous max(jssj), NULL on the first shift, and jssj is now().
            new RunSqlCommon().ExecuteNonQuery(string.Format("insert into ZnClJb (czy, kssj, jssj, bs, je) select '{0}', max(jssj), now(), {1}, {2} from ZnClJb where czy = '{0}'",
                ZnPublicClass.StrCzy, dts[0].Rows.Count, dts[0].Compute("sum(ssje)", "").GetValueDecimal()));
            DialogResult = DialogResult.OK;
        }
    }
}
