/*
 * Checkout form for a table and every table merged into it. The constructor looks up merged names
 * in ZnClZdhb, keeps them with the table's own mc in _mc, and shows all their current lines
 * through one DataView. Ze sums that view's Ssje and drives the total and change labels. On 结账 it
 * refuses underpayment, inserts a ZnClJzjl record and, when rooms are given, frees each involved
 * table. It then has the owning FrmClMain clear each merged table's data.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SkqExtensions;
using ZnClgl;
using ZnCommon.ZnClass;
using ZnDatabaseConnection;

namespace ZnTcProc.D茶楼业务管理
{
    /// <summary>
    /// 宾客结账：本台及并入台的明细、合计、实收、找零；结账写入结账记录并释放各台
    /// </summary>
    public class Frm宾客结账 : Form
    {
        protected readonly DataRow _bill;
        protected readonly DataView _dvMx;
        private readonly DataTable _rooms;
        private readonly string _ckmc;
        private readonly string[] _mc;
        private readonly string _strMcIn;
        private readonly Label lblZe = new Label { Location = new Point(12, 322), AutoSize = true, Font = new Font(SystemFonts.DefaultFont.FontFamily, 12f) };
        private readonly TextBox txtSs = new TextBox { Location = new Point(230, 320), Width = 90 };
        private readonly Label lblZl = new Label { Location = new Point(330, 323), AutoSize = true };

        public Frm宾客结账(DataRow bill, DataTable lines, DataTable syList, DataTable rooms, string ckmc, string title, DataTable products)
        {
            _bill = bill;
            _rooms = rooms;
            _ckmc = ckmc;
            // Prepend puts the table's own mc first, so _mc.Skip(1) later yields only the merged
            // tables.
            _mc = MySql.GetDataTable(string.Format("select ymmc from ZnClZdhb where zxmc = '{0}'", bill["mc"])).Rows.Cast<DataRow>().Select(r => r[0].ToString()).Prepend(bill["mc"].ToString()).ToArray();
            // E.g. own table A1 with B2 merged in gives mc in ('A1','B2').
            _strMcIn = string.Format("mc in ('{0}')", string.Join("','", _mc));
            // CurrentRows leaves out deleted lines; the view follows later changes to lines, and
            // Ze is recomputed on each read.
            _dvMx = new DataView(lines, _strMcIn, "mc, LsId", DataViewRowState.CurrentRows);
            Button bOk = new Button { Text = "结账", Location = new Point(420, 318) };
            bOk.Click += BOkClick;
            // Change is the paid amount minus the total, e.g. 100 paid on 86.50 shows 13.50; a
            // negative value means too little was paid.
            txtSs.TextChanged += (s, e) => lblZl.Text = "找零：" + (txtSs.Text.GetValueDecimal() - Ze).ToString("F2");
            Controls.AddRange(new Control[] { new Label { Text = "台号：" + string.Join(",", _mc), Location = new Point(12, 12), AutoSize = true },
                new DataGridView { DataSource = _dvMx, Location = new Point(12, 40), Size = new Size(610, 270), ReadOnly = true, AllowUserToAddRows = false },
                lblZe, new Label { Text = "实收", Location = new Point(190, 323), Width = 40 }, txtSs, lblZl, bOk, new Button { Text = "取消", Location = new Point(505, 318), DialogResult = DialogResult.Cancel } });
            Text = title;
            ClientSize = new Size(634, 355);
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = bOk;
            ShowZe();
        }

        protected decimal Ze
        {
            get { return _dvMx.Cast<DataRowView>().Sum(r => r["Ssje"].GetValueDecimal()); }
        }

        protected void ShowZe()
        {
            lblZe.Text = "合计：" + Ze.ToString("F2");
            // Filling the paid box with the total raises TextChanged, so the change label starts
            // at 0.00.
            txtSs.Text = Ze.ToString("F2");
        }

        private void BOkClick(object sender, EventArgs e)
        {
            decimal dSs = txtSs.Text.GetValueDecimal();
            if (dSs < Ze)
            {
                SkqMess.Message("实收金额不足！");
                return;
            }
            RunSqlCommon sql = new RunSqlCommon();
            // The Id = 0 query supplies ZnClJzjl's columns; Rows.Add() attaches the new row so
            // RunDataAdd can take its table name and key.
            DataRow dr = MySql.GetDataTable("select * from ZnClJzjl where Id = 0").Rows.Add();
            dr["Hysh"] = _bill["Hysh"];
            dr["mc"] = string.Join(",", _mc);
            dr["je"] = Ze;
            dr["ssje"] = dSs;
            dr["czy"] = ZnPublicClass.StrCzy;
            dr["jzsj"] = DateTime.Now;
            dr["ckmc"] = _ckmc;
            sql.RunDataAdd(dr);
            // A null rooms, as in the counter sale, skips freeing tables and the Owner calls.
            if (_rooms != null)
            {
                foreach (DataRow r in _rooms.Select(_strMcIn))
                {
                    // "0" is the status that Frm更换餐台 lists as free and that Frm餐台状态 shows as 可供.
                    r["yyzt"] = "0";
                    sql.RunDataEdit(r);
                }
                // Owner must be a FrmClMain, or these casts throw InvalidCastException; the
                // checked-out table itself is not passed to DelData here.
                foreach (string mc in _mc.Skip(1)) //并入台的挂单、明细与合并
                {
                    ((FrmClMain)Owner).DelData(mc);
                    ((FrmClMain)Owner).FindListView(mc, "0");
                }
            }
            DialogResult = DialogResult.OK;
        }
    }
}
