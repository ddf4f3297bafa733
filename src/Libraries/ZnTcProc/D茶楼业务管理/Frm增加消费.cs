/*
 * Dialog for adding items to an open bill. Each Add builds a line with AddLine, inserts it at
 * once, recomputes the bill's ClZdje from that table's lines and updates the bill row. The grid is
 * a live view of the lines for the same mc, so new lines show up as they are added. Frm前台销售 shares
 * NewCbSp and AddLine but writes nothing to the database.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SkqExtensions;
using ZnClgl;
using ZnCommon.ZnClass;
using ZnDatabaseConnection;

namespace ZnTcProc.D茶楼业务管理
{
    /// <summary>
    /// 增加消费：选商品和数量，逐条记入账单明细
    /// </summary>
    public class Frm增加消费 : Form
    {
        private readonly ComboBox cbSp = NewCbSp();
        private readonly TextBox txtSl = new TextBox { Location = new Point(290, 12), Width = 60, Text = "1" };

        public Frm增加消费(DataRow bill, DataTable products, DataTable lines, DataTable rooms)
        {
            Button bAdd = new Button { Text = "添加", Location = new Point(360, 10) };
            bAdd.Click += (s, e) =>
            {
                DataRow dr = AddLine(bill, lines, cbSp, txtSl);
                if (dr != null)
                {
                    RunSqlCommon sql = new RunSqlCommon();
                    sql.RunDataAdd(dr);
                    // Sums Ssje over every line in the table with this mc, not only the ones added
                    // in this dialog; lines of 12.00 and 8.50 give 20.50.
                    bill["ClZdje"] = lines.Compute("SUM(Ssje)", string.Format("mc = '{0}'", bill["mc"]));
                    sql.RunDataEdit(bill);
                }
            };
            Controls.AddRange(new Control[] { new Label { Text = "商品", Location = new Point(12, 15), Width = 40 }, cbSp, new Label { Text = "数量", Location = new Point(250, 15), Width = 40 }, txtSl, bAdd,
                new DataGridView { DataSource = new DataView(lines, string.Format("mc = '{0}'", bill["mc"]), "LsId", DataViewRowState.CurrentRows), Location = new Point(12, 45), Size = new Size(560, 260), ReadOnly = true, AllowUserToAddRows = false },
                new Button { Text = "完成", Location = new Point(497, 315), DialogResult = DialogResult.OK } });
            Text = "增加消费 - " + bill["mc"];
            ClientSize = new Size(584, 350);
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = bAdd;
            cbSp.DataSource = products;
        }

        internal static ComboBox NewCbSp()
        {
            // DropDownList limits the choice to listed products; AddLine reads the selected item
            // as a DataRowView.
            return new ComboBox { Location = new Point(55, 12), Width = 185, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "spmc" };
        }

        /// <summary>
        /// 按所选商品和数量新增一条明细（数量须大于 0）
        /// </summary>
        internal static DataRow AddLine(DataRow bill, DataTable lines, ComboBox cbSp, TextBox txtSl)
        {
            // Non-numeric text becomes 0 and is rejected below, as are negatives; fractions such
            // as 1.5 are allowed.
            decimal dSl = txtSl.Text.GetValueDecimal();
            DataRowView sp = (DataRowView)cbSp.SelectedItem;
            if (sp == null || dSl <= 0)
            {
                SkqMess.Message("请选择商品，数量必须是大于0的数字！");
                return null;
            }
            DataRow dr = lines.NewRow();
            dr["LsId"] = sp["LsId"];
            dr["spmc"] = sp["spmc"];
            dr["Flid"] = sp["Flid"];
            // The product's lsj price goes into Ysj; the quantity goes into bsl.
            dr["Ysj"] = sp["lsj"];
            dr["jjcb"] = sp["jjcb"];
            dr["bsl"] = dSl;
            dr["xsbz"] = 1;
            dr["mc"] = bill["mc"];
            dr["Hysh"] = bill["Hysh"];
            dr["jfdjc"] = bill["JfDjc"];
            dr["lrrq"] = DateTime.Now;
            dr["czy"] = ZnPublicClass.StrCzy;
            // The line is passed by ref to FrmClMain.DatarowJs before it joins the table, and
            // whatever row comes back is the one added.
            FrmClMain.DatarowJs(ref dr);
            // Adding to lines is the only write here; the caller decides whether to insert the
            // line into the database.
            lines.Rows.Add(dr);
            return dr;
        }
    }
}
