/*
 * Generic table editor: each SQL string is loaded into a DataTable and shown in its own
 * DataGridView. With tab captions, each grid gets its own tab page; without them, only the first
 * grid is shown. Add and Delete act on the table of the visible grid. The Save button first
 * commits pending grid edits, then calls the virtual Save, which writes each table's added,
 * modified and deleted rows through RunSqlCommon by primary key. Subclasses reuse the grids, the
 * tables and the bottom panel, and override Save to validate or to replace it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZnCommon.ZnClass;
using ZnDatabaseConnection;

namespace ZnCommon.MyForm
{
    /// <summary>
    /// 表格编辑：每个查询一个表格（多个时每个一页），增、改、删行后按主键保存
    /// </summary>
    public class FrmGridEdit : Form
    {
        /// <summary>
        /// Splitting on both ',' and '=' gives alternating pairs: column names sit at even indexes,
        /// and each Chinese header sits at the odd index right after its name.
        /// </summary>
        private static readonly string[] StrHeads = ("Id=编号,BId=编号,LsId=编号,mc=台号,xm=姓名,sj=电话,ddsj=到店时间,ldys=保留天数,bz=备注,Hysh=账单号,je=金额,ssje=实收,czy=操作员,jzsj=结账时间,ckmc=仓库," +
            "rq=日期,sr=收入,zc=支出,LbMc=名称,JBMC=价格类,fjjg=房费,LbId=区域编号,HYid=价格类,yyzt=状态,px=排序,mszdm=代码,czymc=姓名,mm=密码,zt=启用,qx=权限," +
            "spmc=品名,dw=单位,lsj=售价,jjcb=成本,Flid=类别,qtxs=前台显示,kh=卡号,dh=电话,zk=折扣,ye=余额").Split(',', '=');
        protected readonly DataTable[] dts;
        protected readonly DataGridView[] dgvs;
        private readonly TabControl tab;
        protected readonly FlowLayoutPanel pnl = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32 };
        protected readonly Button bAdd = new Button { Text = "新增" };
        protected readonly Button bDel = new Button { Text = "删除" };
        protected readonly Button bSave = new Button { Text = "保存" };
        protected readonly Label lblInfo = new Label { AutoSize = true, Padding = new Padding(0, 8, 0, 0) };

        public FrmGridEdit(string strText, string[] strTabs, params string[] strSql)
        {
            dts = strSql.Select(MySql.GetDataTable).ToArray();
            dgvs = dts.Select(dt => new DataGridView { DataSource = dt, Dock = DockStyle.Fill, AllowUserToAddRows = false }).ToArray();
            foreach (DataGridView g in dgvs)
            {
                g.DataBindingComplete += (s, e) =>
                {
                    foreach (DataGridViewColumn col in g.Columns)
                    {
                        // IndexOf gives -1 for a column not in the list, and -1 % 2 is -1 in C#,
                        // so such columns keep their own name; a match on a header text lands on
                        // an odd index and is skipped too.
                        int i = Array.IndexOf(StrHeads, col.Name);
                        if (i % 2 == 0)
                        {
                            col.HeaderText = StrHeads[i + 1];
                        }
                    }
                };
            }
            Control c = dgvs[0];
            // strTabs needs one caption per query; with null, only dgvs[0] is placed on the form.
            if (strTabs != null)
            {
                c = tab = new TabControl { Dock = DockStyle.Fill };
                for (int i = 0; i < dgvs.Length; i++)
                {
                    tab.TabPages.Add(strTabs[i]);
                    tab.TabPages[i].Controls.Add(dgvs[i]);
                }
            }
            // With no TabControl, tab is null and both buttons work on table 0.
            bAdd.Click += (s, e) => dts[tab?.SelectedIndex ?? 0].Rows.Add();
            bDel.Click += (s, e) => (dgvs[tab?.SelectedIndex ?? 0].CurrentRow?.DataBoundItem as DataRowView)?.Delete();
            bSave.Click += (s, e) =>
            {
                foreach (DataGridView g in dgvs)
                {
                    // EndEdit commits the cell being typed in, and EndCurrentEdit pushes the
                    // current row into its DataRow; without them, the last edit would not yet show
                    // in the row states that Save reads.
                    g.EndEdit();
                    BindingContext[g.DataSource].EndCurrentEdit();
                }
                Save();
            };
            pnl.Controls.AddRange(new Control[] { bAdd, bDel, bSave, lblInfo });
            Controls.AddRange(new[] { c, pnl });
            BindingContext = new BindingContext(); //表格随即生成列，子类可改列
            Text = strText;
            ClientSize = new Size(800, 500);
            StartPosition = FormStartPosition.CenterParent;
        }

        protected virtual void Save()
        {
            RunSqlCommon run = new RunSqlCommon();
            foreach (DataTable dt in dts)
            {
                // Each table needs a primary key and a TableName that matches the database table;
                // only the first key column is used in the SQL.
                string strKey = dt.PrimaryKey[0].ColumnName;
                // An empty filter and sort with these states return just the rows changed since
                // the last AcceptChanges, deleted ones included.
                foreach (DataRow dr in dt.Select("", "", DataViewRowState.Added | DataViewRowState.ModifiedCurrent | DataViewRowState.Deleted))
                {
                    if (dr.RowState == DataRowState.Deleted)
                    {
                        // A deleted row keeps only its Original values, so the key is read from
                        // that version and pasted into the WHERE text as is, e.g. Id = 42.
                        run.RunDataDel(dt.TableName, strKey + " = " + dr[strKey, DataRowVersion.Original]);
                    }
                    else if (dr.RowState == DataRowState.Added)
                    {
                        // A new id of 15 from RunDataAdd leads to select * from the table where
                        // the key = 15, and that row's values replace the local ones.
                        dr.ItemArray = MySql.GetDataTable(string.Format("select * from {0} where {1} = {2}", dt.TableName, strKey, run.RunDataAdd(dr))).Rows[0].ItemArray; //取回库中默认值
                    }
                    else
                    {
                        run.RunDataEdit(dr);
                    }
                }
                // Marks every row unchanged and drops deleted ones, so the next Save does not send
                // them again.
                dt.AcceptChanges();
            }
        }
    }
}
