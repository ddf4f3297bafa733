/*
 * Income and expense ledger over ZnCwzz. Its info label shows the balance, sum of sr minus sum of
 * zc, recomputed on each row change or deletion.
 */
using SkqExtensions;
using ZnCommon.MyForm;

namespace ZnTcProc.D账务管理
{
    /// <summary>
    /// 财务管理：收支账（日期、项目、收入、支出、备注）与余额
    /// </summary>
    public class Frm财务管理 : FrmGridEdit
    {
        public Frm财务管理() : base("财务管理", null, "select * from ZnCwzz order by rq, Id")
        {
            // Runs after the base handler and overrides its 姓名 header for xm.
            dgvs[0].DataBindingComplete += (s, e) => dgvs[0].Columns["xm"].HeaderText = "项目";
            dts[0].RowChanged += (s, e) => ShowYe();
            dts[0].RowDeleted += (s, e) => ShowYe();
            ShowYe();
        }

        private void ShowYe()
        {
            lblInfo.Text = "余额：" + (dts[0].Compute("sum(sr)", "").GetValueDecimal() - dts[0].Compute("sum(zc)", "").GetValueDecimal());
        }
    }
}
