/*
 * Runs the toolbar and context-menu commands for tables: settling a bill, counter sales,
 * reservations, merging and cancelling bills, editing or moving an open bill, and opening the
 * management and settings dialogs. Most table commands take the table name from the second
 * space-separated word of labelX2, or from the selected ListView item. They then check the table's
 * yyzt in roomDetailTable, find its row in memberBillMasterTable, and open a dialog with the
 * shared in-memory tables. When a dialog returns OK, the handler updates those tables and the
 * database through _runsqlcommon, then calls FindListView, TextValue and SumZt.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using SkqExtensions;
using ZnDatabaseConnection.ZnPub;
using C1.Win.C1FlexGrid;
using ZnCommon.MyControl;
using ZnCommon.ZnClass;
using ZnDatabaseConnection;//引用数据库操作命名空间   

namespace ZnClgl
{
    /// <summary>
    /// 主界面
    /// </summary>
    public partial class FrmClMain : Form
    {
        #region 包房管理
        private void B宾客结账Click(object sender, EventArgs e)
        {
            // TextValue writes labelX2 as the area name, a space, then the table name, so element
            // 1 is the table name. With only an area shown, there are fewer than two parts or the
            // second part is empty.
            string[] strMc = labelX2.Text.Split(' ');
            if (strMc.Length < 2 || string.IsNullOrEmpty(strMc[1].Trim()))
            {
                SkqMess.Message("请选择桌号。");
                return;
            }
            DataRow[] rowsCl = roomDetailTable.Select(string.Format(" mc='{0}'", strMc[1]));
            if (rowsCl.Length == 0)
            {
                return;
            }
            // Only a table whose yyzt is "1" can be settled; any other status value is shown in
            // the message.
            if (rowsCl[0]["yyzt"].ToString() != "1")
            {
                SkqMess.Message(string.Format("桌台是{0}状态，不允许结账。", rowsCl[0]["yyzt"]));
                return;
            }
            DataRow[] rows = memberBillMasterTable.Select(string.Format(" mc='{0}'", strMc[1]));
            if (rows.Length == 0) return;
            // Fees for this one table are recalculated up to now before the dialog opens, so the
            // settlement form gets current room-charge amounts.
            CalculateRoomCharges(DateTime.Now, strMc[1]);
            SumZt();
            var frm = new ZnTcProc.D茶楼业务管理.Frm宾客结账(rows[0], memberBillDetailTable, _dtSyList, roomDetailTable, GetCkmc(), "账单处理", productTable) { Owner = this };
            // On OK the table is shown as status "0" first, and then DelData removes its master,
            // detail and merge rows from memory and the database.
            if (frm.ShowDialog() == DialogResult.OK)
            {
                FindListView(strMc[1], "0");
                TextValue(strMc[1], "0");
                SumZt();
                DelData(strMc[1]);
            }
            // A form shown with ShowDialog is not disposed when it closes, so each handler
            // disposes it itself.
            frm.Dispose();
        } 
        private void B吧台销售Click(object sender, EventArgs e)
        {
            // The counter-sale dialog works on the same shared tables, and nothing is refreshed
            // after it closes.
            var frm = new ZnTcProc.D茶楼业务管理.Frm前台销售(memberBillMasterTable, productTable, memberBillDetailTable, GetCkmc(), _dtSyList) { Owner = this };
            frm.ShowDialog();
            frm.Dispose();
        }
        /// <summary>
        /// 获取仓库名称
        /// </summary>
        /// <returns></returns>
        private string GetCkmc()
        {
            // The warehouse name comes from the first product row only; it is an empty string when
            // the table is null, has no rows, or lacks a ckmc column.
            var ckmc = "";
            if (productTable != null && productTable.Rows.Count > 0 && productTable.Columns.Contains("ckmc"))
            {
                ckmc = productTable.Rows[0]["ckmc"].ToString();
            }
            return ckmc;
        }
        private void B预订管理Click(object sender, EventArgs e)
        {
            var frm = new ZnTcProc.D茶楼业务管理.Frm预订管理(roomDetailTable) { Owner = this };
            frm.ShowDialog();
            frm.Dispose();
            // The whole area and table layout is rebuilt, and through GetHyYd this also re-applies
            // reservation status.
            CsMainPic(""); //显示包房信息
        }
        /// <summary>
        /// 过滤预定失效
        /// </summary>
        private void GetHyYd()
        {
            // In the database, marks as 失效 every reservation whose ddsj lies more than ldys days
            // before now, where ldys is read from each row.
            _runsqlcommon.ExecuteNonQuery(@" update ZnClYdjl set bz='失效' where ddsj <= DATE_ADD( now(), INTERVAL -ldys day )");
            // The table list is reloaded from the database before the reservation overlay, so
            // statuses set earlier only in memory are dropped.
            roomDetailTable = ZnCommon.ZnClass.MySql.GetDataTable(SkyConst.SqlClTable);
            // Only reservations that have not expired and whose ddsj is later than the current
            // time are loaded.
            memberReservationTable = ZnCommon.ZnClass.MySql.GetDataTable("_dtHyYd", "ZnClYdjl",
                string.Format("mc,ddsj,sj from ZnClYdjl where bz<>'失效' and ddsj >'{0}'", DataConversion.GetDateTimeToString(DateTime.Now, 19)));
            foreach (DataRow row in memberReservationTable.Rows)
            {
                var rows = roomDetailTable.Select(string.Format(" mc='{0}'", row["mc"]));
                // Only a free table ("0") is switched to "6"; tables in any other status keep it.
                // The change stays in memory and is not saved.
                if (rows.Length == 0 || rows[0]["yyzt"].ToString() != "0")
                {
                    continue;
                }
                rows[0]["yyzt"] = "6";
            }
            SumZt();
        }
        #endregion

        #region 系统设置
        private void B营业查询Click(object sender, EventArgs e)
        {
            var frm = new ZnTcProc.D营业查询.Frm营业查询() { Owner = this };
            frm.ShowDialog();
            frm.Dispose();
        }
        //账务管理/////////////////////////////////////////////////////////////
        private void B财务管理Click(object sender, EventArgs e)
        {
            var frm = new ZnTcProc.D账务管理.Frm财务管理() { Owner = this };
            frm.ShowDialog();
            frm.Dispose();
        }
        //系统设置/////////////////////////////////////////////////////////////
        private void B系统设置Click(object sender, EventArgs e)
        {
            var frm = new ZnTcProc.D系统设置.Frm系统设置() { Owner = this };
            frm.ShowDialog();
            frm.Dispose();
            // Settings can change the dictionaries, so they are reloaded, the layout is rebuilt,
            // and permissions are applied again to both the toolbar and the context menu.
            GetDtDict(); //修改库杀后重新读取
            CsMainPic(""); //显示包房信息
            ZnGeneral.QxToolStrip(toolStrip1);//工具条权限设置
            ZnGeneral.QxContextMenuStrip(contextMenuStrip1);
        }
        //商品管理/////////////////////////////////////////////////////////////
        private void B商品管理Click(object sender, EventArgs e)
        {
            var frm = new ZnTcProc.D商品管理.Frm商品管理() { Owner = this };
            frm.ShowDialog();
            frm.Dispose();
            // After product management the product table is reloaded with GetJcYpxxbALL, while
            // form load uses GetJcYpxxbQtXs.
            productTable = ZnTcProc.D商品管理.SpClass.GetJcYpxxbALL();
        }
        //会员管理/////////////////////////////////////////////////////////////
        private void B会员管理Click(object sender, EventArgs e)
        {
            var frm = new ZnTcProc.D会员管理.Frm会员管理() { Owner = this };
            frm.ShowDialog();
            frm.Dispose();
        }

        #region 前台交班
        private void B前台交班Click(object sender, EventArgs e)
        {
            var frm = new ZnClgl.D业务处理.Frm交班管理() { Owner = this };
            frm.ShowDialog();
            frm.Dispose();
        }
        #endregion

        #endregion

        #region 右键菜单
        private ListViewItem GetListViewItem()
        {
            ListViewItem item = null;
            // Uses the ListView the context menu was opened on. Otherwise it falls back to the
            // first control on the selected tab's panel, which is where CsMainPic puts each area's
            // ListView.
            var lv = contextMenuStrip1.SourceControl as ListView ?? tabControl1.SelectedTab.AttachedControl.Controls[0] as ListView; //获取当前操作窗体            
            if (lv != null && lv.SelectedItems.Count > 0)
            {
                item = lv.SelectedItems[0];
            }
            else
            {
                // Returns null after the message, and every caller stops on null.
                SkqMess.Message("请选择桌号。");
            }
            return item;
        }
        private void B餐台状态Click(object sender, EventArgs e)
        {
            ListViewItem item = GetListViewItem();
            if (item == null) return;
            var frm = new ZnClgl.D业务处理.Frm餐台状态(roomDetailTable, item, memberBillMasterTable, memberBillDetailTable) { Owner = this };
            frm.ShowDialog();
            frm.Dispose();
            SumZt();
        }
        private void S合并账单Click(object sender, EventArgs e)
        {
            ListViewItem item = GetListViewItem();
            if (item == null) return;
            // SetListView stores the table's yyzt in Tag, so "1" means the table has an open bill.
            if (item.Tag.ToString() != "1")
            {
                SkqMess.Message("该桌台未开单，去开单合并账单。");
            }
            else
            {
                var frm = new ZnTcProc.D茶楼业务管理.Frm合并账单(item, memberBillMasterTable, mergedBillTable) { Owner = this };
                frm.ShowDialog();
                frm.Dispose();
            }
        }
        private void M取消开单Click(object sender, EventArgs e)
        {
            ListViewItem item = GetListViewItem();
            if (item == null) return;
            // Cancelling needs an open bill ("1"); the message reuses the merge wording.
            if (item.Tag.ToString() != "1")
            {
                SkqMess.Message("该桌台未开单，去开单合并账单。");
                return;
            }
            if (!SkqMess.MessageOKCancel(string.Format("确认要取消[{0}]开单吗？", item.Text)))
            {
                return;
            }
            // The table's status is reset to "0" and saved before DelData removes its bill data.
            var rows = roomDetailTable.Select(string.Format(" mc='{0}'", item.Text));
            if (rows.Length != 0)
            {
                rows[0]["yyzt"] = "0";
                _runsqlcommon.RunDataEdit(rows[0]);
            }
            DelData(item.Text);
            FindListView(item.Text, "0");
            TextValue(item.Text, "0");
            SumZt();
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="strMc">包房名称</param>
        public void DelData(string strMc)
        {
            // Single quotes are doubled so the name works as a literal in both DataTable.Select
            // and the database condition; null becomes an empty name.
            var escapedMc = (strMc ?? "").Replace("'", "''");
            var condition = string.Format(" mc='{0}'", escapedMc);
            // Only the first matching master row is removed from memory, while the database delete
            // receives the whole mc condition.
            var rows = memberBillMasterTable.Select(condition);
            if (rows.Length != 0)
            {
                memberBillMasterTable.Rows.Remove(rows[0]);
                _runsqlcommon.RunDataDel(memberBillMasterTable.TableName, condition);
            }
            rows = memberBillDetailTable.Select(condition);
            // Each matching detail row is removed from memory, and each pass sends the same
            // whole-condition delete to the database.
            foreach (var row in rows)
            {
                memberBillDetailTable.Rows.Remove(row);
                _runsqlcommon.RunDataDel(memberBillDetailTable.TableName, condition);
            }
            // Merge rows are removed when the table appears on either side, zxmc or ymmc.
            condition = string.Format(" zxmc='{0}' or ymmc='{0}'", escapedMc);
            rows = mergedBillTable.Select(condition);
            foreach (var row in rows)
            {
                mergedBillTable.Rows.Remove(row);
                _runsqlcommon.RunDataDel(mergedBillTable.TableName, condition);
            }
        }
        #endregion

        private void myC1FlexGrid1_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            // Owner-draw hook that colours grid rows by their mc value in DarkOrchid.
            MyC1GridClass.MyC1FlexGridRowColor(ref myC1FlexGrid1, "mc", memberBillBindingSource, e, Color.DarkOrchid);
        }
        private void timer1_Tick(object sender, EventArgs e)
        {
            DateTime day = DateTime.Now;
            panelEx5.Text = day.ToString("yyyy/MM/dd HH:mm:ss");//显示时间
            // Fires only when a tick falls in second 0 of a minute divisible by 3, for example
            // 10:03:00 or 10:06:00.
            if (day.Minute % 3 == 0 && day.Second == 0)//每3分钟
            {
                // An empty table name makes CalculateRoomCharges recalculate every open bill.
                CalculateRoomCharges(day, "");
            }
        }

        #region 餐台小票的业务
        private void B修改登记_Click(object sender, EventArgs e)
        {
            string[] strMc = labelX2.Text.Split(' ');
            if (strMc.Length < 2 || string.IsNullOrEmpty(strMc[1].Trim()))
            {
                SkqMess.Message("请选择桌号。");
                return;
            }
            var rowsCl = roomDetailTable.Select(string.Format(" mc='{0}'", strMc[1]));
            if (rowsCl.Length == 0)
            {
                return;
            }
            if (rowsCl[0]["yyzt"].ToString() != "1")
            {
                SkqMess.Message(string.Format("桌台是{0}状态，不允许操作。", rowsCl[0]["yyzt"]));
                return;
            }
            DataRow[] rows = memberBillMasterTable.Select(string.Format(" mc='{0}'", strMc[1]));
            if (rows.Length == 0) return;
            // The staff list is loaded lazily on the first edit and then kept for later ones.
            if (staffTable == null)
            {
                staffTable = ZnCommon.ZnClass.MySql.GetDataTable(Strtb_yg);
            }

            var frm = new ZnTcProc.D茶楼业务管理.Frm顾客开单(rows[0], "修改开单", staffTable,_dtSyList) { Owner = this };

            if (frm.ShowDialog() == DialogResult.OK)
            {
                // After the edit, this table's rows with Flid 'jf' are removed from memory and the
                // database. So are its 'carg' rows tied to this bill's Id through ClMxBh.
                // AddRoomFee then adds the room fee again, and it is recalculated to now.
                var condition = string.Format(" mc='{0}' and (Flid='jf' or (Flid='carg' and ClMxBh='{1}'))", strMc[1], rows[0]["Id"]);
                foreach (var row in memberBillDetailTable.Select(condition))
                {
                    memberBillDetailTable.Rows.Remove(row);
                }
                _runsqlcommon.RunDataDel(memberBillDetailTable.TableName, condition);
                AddRoomFee(rows[0]);
                CalculateRoomCharges(DateTime.Now, strMc[1]);
                SumZt();
                TextValue(strMc[1], "1");
            }
            frm.Dispose();
        }
        /// <summary>
        /// 更换餐台
        /// </summary>
        private void B更换餐台_Click(object sender, EventArgs e)
        {
            string[] strMc = labelX2.Text.Split(' ');
            if (strMc.Length < 2 || string.IsNullOrEmpty(strMc[1].Trim()))
            {
                SkqMess.Message("请选择桌号。");
                return;
            }
            var rowsCl = roomDetailTable.Select(string.Format(" mc='{0}'", strMc[1]));
            if (rowsCl.Length == 0)
            {
                return;
            }
            if (rowsCl[0]["yyzt"].ToString() != "1")
            {
                SkqMess.Message(string.Format("桌台是{0}状态，不允许操作。", rowsCl[0]["yyzt"]));
                return;
            }
            var rows = memberBillMasterTable.Select(string.Format(" mc='{0}'", strMc[1]));
            if (rows.Length == 0) return;
            // When this dialog returns OK, rows[0]["mc"] is treated as the new table name, while
            // strMc[1] still holds the old one.
            var frm = new ZnTcProc.D茶楼业务管理.Frm更换餐台(rows[0]) { Owner = this };
            if (frm.ShowDialog() == DialogResult.OK)
            {
                _runsqlcommon.RunDataEdit(rows[0]);
                var rowsMx = memberBillDetailTable.Select(string.Format(" mc='{0}'", strMc[1]));
                foreach (var row in rowsMx)
                {
                    // Each detail row of the old table is given the new table name and saved one
                    // by one.
                    row["mc"] = rows[0]["mc"];
                    _runsqlcommon.RunDataEdit(row);
                }
                // In ZnClZdhb, whichever side equals the old name gets the new name through MySQL
                // IF. mergedBillTable is then reloaded so memory matches the database.
                _runsqlcommon.ExecuteNonQuery(string.Format("update ZnClZdhb set zxmc=if(zxmc='{1}','{0}',zxmc), ymmc=if(ymmc='{1}','{0}',ymmc)", rows[0]["mc"].ToString().Replace("'", "''"), strMc[1].Replace("'", "''")));
                mergedBillTable = ZnCommon.ZnClass.MySql.GetDataTable(SkyConst.SqlClZdhb);
                // The old table is freed ("0") and the new one marked open ("1"), both saved,
                // before the two list icons and the panel are refreshed.
                rowsCl = roomDetailTable.Select(string.Format(" mc='{0}'", strMc[1]));
                if (rowsCl.Length != 0)
                {
                    rowsCl[0]["yyzt"] = "0";
                    _runsqlcommon.RunDataEdit(rowsCl[0]);
                }
                rowsCl = roomDetailTable.Select(string.Format(" mc='{0}'", rows[0]["mc"]));
                if (rowsCl.Length != 0)
                {
                    rowsCl[0]["yyzt"] = "1";
                    _runsqlcommon.RunDataEdit(rowsCl[0]);
                }
                FindListView(rows[0]["mc"].ToString(), "1");
                TextValue(rows[0]["mc"].ToString(), "1");
                FindListView(strMc[1], "0");
                TextValue(strMc[1], "0");
                SumZt();
            }
            frm.Dispose();
        } 
        private void B打印清单_Click(object sender, EventArgs e)
        {
            // Prints the detail grid for the selected table through ZnGeneral.MyPrint.
            ZnGeneral.MyPrint(myC1FlexGrid1, 43);
        }
        #endregion

        private void FrmClMain_Shown(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // Standard dispose pattern: designer components are released only when disposing is
            // true.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
