/*
 * Login dialog and module host. FrmLogin lists active operators and checks the typed password by
 * hashing it with the stored value's salt. On success it stores the operator code in
 * ZnPublicClass.StrCzy and closes with OK. FrmMain must be built afterwards, since its title reads
 * that code; it embeds a module form looked up by type name.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SkqExtensions;
using ZnCommon.ZnClass;

namespace ZnTcProc.MyForm
{
    /// <summary>
    /// 操作员登录
    /// </summary>
    public class FrmLogin : Form
    {
        private readonly ComboBox cbCzy = new ComboBox { Location = new Point(90, 20), Width = 150, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "czymc" };
        private readonly TextBox txtMm = new TextBox { Location = new Point(90, 55), Width = 150, PasswordChar = '*' };

        public FrmLogin()
        {
            Button bOk = new Button { Text = "登录", Location = new Point(90, 95) };
            Button bCancel = new Button { Text = "退出", Location = new Point(170, 95), DialogResult = DialogResult.Cancel };
            bOk.Click += BOkClick;
            Controls.AddRange(new Control[] { new Label { Text = "操作员", Location = new Point(20, 23), Width = 60 }, cbCzy, new Label { Text = "密码", Location = new Point(20, 58), Width = 60 }, txtMm, bOk, bCancel });
            Text = "操作员登录";
            ClientSize = new Size(270, 135);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            AcceptButton = bOk;
            CancelButton = bCancel;
            // Only operators with zt '1' are offered, in px order; each item is a DataRowView
            // shown by czymc.
            cbCzy.DataSource = MySql.GetDataTable("select * from PM_XTCZY where zt='1' order by px");
        }

        private void BOkClick(object sender, EventArgs e)
        {
            DataRowView dr = (DataRowView)cbCzy.SelectedItem;
            // Equal strings mean the same password, because HashMm reuses the stored salt; having
            // no operator selected fails the same way.
            if (dr == null || dr["mm"].ToString() != ZnPublicClass.HashMm(txtMm.Text, dr["mm"].ToString()))
            {
                SkqMess.Message("密码错误！");
                txtMm.Focus();
                return;
            }
            ZnPublicClass.StrCzy = dr["mszdm"].ToString();
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// 菜单主窗体：按名称创建模块窗体并承载
    /// </summary>
    public class FrmMain : Form
    {
        public FrmMain(string strForm)
        {
            Text = "茶楼前台管理 - 操作员 " + ZnPublicClass.StrCzy;
            ClientSize = new Size(1100, 720);
            StartPosition = FormStartPosition.CenterScreen;
            // Type.GetType with a plain full name searches only the calling assembly and mscorlib,
            // so strForm must name a form in this assembly or be assembly-qualified; an unknown
            // name gives null.
            Type t = Type.GetType(strForm);
            Form frm = (Form)(t.GetConstructor(new[] { typeof(FrmMain) }) == null ? Activator.CreateInstance(t) : Activator.CreateInstance(t, this)); //模块窗体多为无参构造
            // A Form has to stop being top-level before it can be added to another control's
            // Controls collection.
            frm.TopLevel = false;
            frm.FormBorderStyle = FormBorderStyle.None;
            frm.Dock = DockStyle.Fill;
            Controls.Add(frm);
            frm.Show();
        }
    }
}
