/*
 * Dialog that opens a bill or, with mode 修改开单, edits an open one. The constructor fills the fields
 * from the bill row. OK checks the guest count and writes the fields back. It then either updates
 * the existing row or completes and inserts a new bill. blAdd tells the caller whether to go
 * straight on to adding items.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SkqExtensions;
using ZnCommon.ZnClass;
using ZnDatabaseConnection;

namespace ZnTcProc.D茶楼业务管理
{
    /// <summary>
    /// 顾客开单 / 修改开单：人数、服务员、开始时间、预付场金额
    /// </summary>
    public class Frm顾客开单 : Form
    {
        /// <summary>
        /// 开单后接着增加消费
        /// </summary>
        public bool blAdd;
        private readonly DataRow _bill;
        private readonly string _mode;
        private readonly TextBox txtRs = new TextBox { Location = new Point(100, 45), Width = 160 };
        /// <summary>
        /// SPBM is both the shown text and the value, so fwy stores an SPBM value.
        /// </summary>
        private readonly ComboBox cbFwy = new ComboBox { Location = new Point(100, 75), Width = 160, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "SPBM", ValueMember = "SPBM" };
        private readonly DateTimePicker dtpKssj = new DateTimePicker { Location = new Point(100, 105), Width = 160, Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm" };
        private readonly TextBox txtYfcje = new TextBox { Location = new Point(100, 135), Width = 160 };
        private readonly CheckBox chkAdd = new CheckBox { Text = "开单后增加消费", Location = new Point(100, 165), Width = 160 };

        public Frm顾客开单(DataRow bill, string mode, DataTable staff, DataTable syList)
        {
            _bill = bill;
            _mode = mode;
            Button bOk = new Button { Text = "确定", Location = new Point(100, 200) };
            Button bCancel = new Button { Text = "取消", Location = new Point(185, 200), DialogResult = DialogResult.Cancel };
            bOk.Click += BOkClick;
            Controls.AddRange(new Control[] { new Label { Text = "台号：" + bill["mc"] + "  " + bill["HYid"], Location = new Point(20, 15), AutoSize = true },
                new Label { Text = "人数", Location = new Point(20, 48), Width = 75 }, txtRs, new Label { Text = "服务员", Location = new Point(20, 78), Width = 75 }, cbFwy,
                new Label { Text = "开始时间", Location = new Point(20, 108), Width = 75 }, dtpKssj, new Label { Text = "预付场金额", Location = new Point(20, 138), Width = 75 }, txtYfcje, chkAdd, bOk, bCancel });
            Text = mode == "修改开单" ? mode : "顾客开单";
            ClientSize = new Size(290, 240);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = bOk;
            CancelButton = bCancel;
            cbFwy.DataSource = staff;
            cbFwy.SelectedValue = bill["fwy"].ToString();
            txtRs.Text = bill["ClZdrs"].ToString();
            txtYfcje.Text = bill["yfcje"].ToString();
            // A null or non-date KssjTime starts the picker at the current time.
            dtpKssj.Value = bill["KssjTime"] is DateTime ? (DateTime)bill["KssjTime"] : DateTime.Now;
        }

        private void BOkClick(object sender, EventArgs e)
        {
            // GetValueInt truncates, so "2.9" counts as 2, and "0.5" becomes 0 and is rejected.
            int iRs = txtRs.Text.GetValueInt();
            if (iRs <= 0)
            {
                SkqMess.Message("人数必须是大于0的数字！");
                txtRs.Focus();
                return;
            }
            _bill["ClZdrs"] = iRs;
            _bill["fwy"] = cbFwy.Text;
            _bill["KssjTime"] = dtpKssj.Value;
            // Text that is not a number is stored as 0.
            _bill["yfcje"] = txtYfcje.Text.GetValueDecimal();
            // Read by the caller after the dialog closes with OK.
            blAdd = chkAdd.Checked;
            if (_mode == "修改开单")
            {
                new RunSqlCommon().RunDataEdit(_bill);
            }
            else
            {
                // A 17-digit millisecond timestamp serves as the bill number.
                _bill["Hysh"] = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                _bill["lrrq"] = DateTime.Now;
                _bill["ZdZt"] = "占用中";
                _bill["czy"] = ZnPublicClass.StrCzy;
                _bill["FjmxLx"] = _bill["Syse"]; //计费类型
                // The row must still be detached, since Rows.Add throws if it already belongs to a
                // table. Once added, it is part of the caller's bill table, and the insert then
                // writes the new id into it.
                _bill.Table.Rows.Add(_bill);
                new RunSqlCommon().RunDataAdd(_bill);
            }
            DialogResult = DialogResult.OK;
        }
    }
}
