/*
 * Read-only takings query. The inherited Save button becomes 查询, and the overridden Save reloads
 * checkout records between the two dates. It then shows their count and the sums of je and ssje.
 * Both pickers start at the current date, and the constructor runs the query once.
 */
using System.Windows.Forms;
using SkqExtensions;
using ZnCommon.MyForm;
using ZnCommon.ZnClass;

namespace ZnTcProc.D营业查询
{
    /// <summary>
    /// 营业查询：两日期间的结账记录，单数与合计
    /// </summary>
    public class Frm营业查询 : FrmGridEdit
    {
        private readonly DateTimePicker dtpKs = new DateTimePicker { Width = 110, Format = DateTimePickerFormat.Short };
        private readonly DateTimePicker dtpJs = new DateTimePicker { Width = 110, Format = DateTimePickerFormat.Short };

        /// <summary>
        /// 1 = 0 loads no rows but gives the grid its columns.
        /// </summary>
        public Frm营业查询() : base("营业查询", null, "select * from ZnClJzjl where 1 = 0")
        {
            dgvs[0].ReadOnly = true;
            bAdd.Visible = bDel.Visible = false;
            bSave.Text = "查询";
            pnl.Controls.AddRange(new Control[] { dtpKs, dtpJs });
            // Moves the pickers ahead of the buttons in the panel's flow order.
            pnl.Controls.SetChildIndex(dtpKs, 0);
            pnl.Controls.SetChildIndex(dtpJs, 1);
            Save();
        }

        protected override void Save()
        {
            // The end date is moved one day on and compared with <, so the whole end day counts;
            // picking the same day twice covers that midnight to the next.
            dgvs[0].DataSource = dts[0] = MySql.GetDataTable(string.Format("select * from ZnClJzjl where jzsj >= '{0}' and jzsj < '{1}' order by jzsj",
                dtpKs.Value.GetDateTimeToString(10), dtpJs.Value.AddDays(1).GetDateTimeToString(10)));
            // sum over no rows gives DBNull, which GetValueDecimal turns into 0.
            lblInfo.Text = string.Format("{0} 单  金额：{1}  实收：{2}", dts[0].Rows.Count, dts[0].Compute("sum(je)", "").GetValueDecimal(), dts[0].Compute("sum(ssje)", "").GetValueDecimal());
        }
    }
}
