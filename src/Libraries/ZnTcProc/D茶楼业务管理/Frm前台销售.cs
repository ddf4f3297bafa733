/*
 * Counter sale built on the checkout form. It uses a bill row named 吧台 that is never added to any
 * table, plus an empty copy of the line table's schema. A product picker's Add button appends
 * lines and refreshes the total. Rooms is passed as null, so checking out writes only the checkout
 * record and frees no table.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ZnTcProc.D茶楼业务管理
{
    /// <summary>
    /// 吧台销售：不占台位，选商品后收款，记为结账记录
    /// </summary>
    public class Frm前台销售 : Frm宾客结账
    {
        private readonly ComboBox cbSp = Frm增加消费.NewCbSp();
        private readonly TextBox txtSl = new TextBox { Location = new Point(290, 8), Width = 60, Text = "1" };

        /// <summary>
        /// lines.Clone() copies the columns only, so the sale starts with no lines and its lines
        /// never enter the shared table.
        /// </summary>
        public Frm前台销售(DataTable bills, DataTable products, DataTable lines, string ckmc, DataTable syList)
            : base(NewSale(bills), lines.Clone(), syList, null, ckmc, "吧台销售", products)
        {
            cbSp.Location = new Point(100, 8);
            Button bAdd = new Button { Text = "添加", Location = new Point(360, 6) };
            bAdd.Click += (s, e) =>
            {
                if (Frm增加消费.AddLine(_bill, _dvMx.Table, cbSp, txtSl) != null)
                {
                    ShowZe();
                }
            };
            Controls.AddRange(new Control[] { cbSp, txtSl, bAdd });
            cbSp.DataSource = products;
        }

        private static DataRow NewSale(DataTable bills)
        {
            DataRow dr = bills.NewRow();
            dr["mc"] = "吧台";
            // A 17-digit millisecond timestamp serves as the bill number.
            dr["Hysh"] = DateTime.Now.ToString("yyyyMMddHHmmssfff");
            return dr;
        }
    }
}
