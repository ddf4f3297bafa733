/*
 * Handlers and helpers for the room-status screen of the main form: switching icon sizes, showing
 * rooms by status code, finding a room by name, counting rooms per status, a notes box, and
 * opening or extending a customer bill. Opening a bill runs from B顾客开单Click through the opening
 * dialog to AddRoomFee and AddRoomCharge, which price each detail line with DatarowJs. The methods
 * share roomDetailTable (room name and status), memberBillMasterTable and memberBillDetailTable
 * (bill header and lines), and _hsTabContListView, which maps each ListView to the TabItem that
 * holds it. The selected room is the second space-separated word of labelX2's text.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using DevComponents.DotNetBar;
using SkqExtensions;
using ZnCommon.ZnClass;
using ZnDatabaseConnection;
using ZnDatabaseConnection.ZnPub;
using ZnTcProc.D茶楼业务管理;
using ZnTcProc.MyClass;
using MessageBox = System.Windows.Forms.MessageBox;
using TabControl = DevComponents.DotNetBar.TabControl;

// ReSharper disable NonLocalizedString
// ReSharper disable InconsistentNaming

namespace ZnClgl
{
    public partial class FrmClMain : Form
    {


        #region 计算分钟费用

        /// <summary>
        /// Adds one fee step to dFjHjfy and moves dKssj forward by the time paid for; strB1[2] is
        /// the block length in hours and strB1[3] the fee for one block. When blQesq is set and
        /// iFkstzsc is 0, a whole block is charged first and the counter returned as 1, so later
        /// calls skip it. The minute or half-hour step is still added in the same call. Example
        /// with strB1[2]="1", strB1[3]="60": iJfjgsj=15 gives 60/(1*60)*15 = 15.00 and +15 minutes;
        /// blYbsq gives 60/1*0.5 = 30.00 and +30 minutes.
        /// </summary>
        private static int CalculateFee(int iFkstzsc, bool blQesq, int iJfjgsj, bool blYbsq, ref DateTime dKssj, ref decimal dFjHjfy, string[] strB1)
        {
            if (blQesq)
            {
                if (iFkstzsc == 0)
                {
                    dFjHjfy = dFjHjfy + strB1[3].GetValueDecimal();
                    dKssj = dKssj.AddHours(strB1[2].GetValueInt());
                    iFkstzsc += 1;
                }
            }
            if (blYbsq)
            {
                dFjHjfy = dFjHjfy + Math.Round(strB1[3].GetValueDecimal() / strB1[2].GetValueDecimal() * 0.5m, 2, MidpointRounding.AwayFromZero);
                dKssj = dKssj.AddMinutes(30);
            }
            else
            {
                decimal dy = Math.Round(strB1[3].GetValueDecimal() / (strB1[2].GetValueDecimal() * 60) * iJfjgsj, 2, MidpointRounding.AwayFromZero);
                dFjHjfy = dFjHjfy + dy;
                dKssj = dKssj.AddMinutes(iJfjgsj);
            }
            return iFkstzsc;
        }

        /// <summary>
        /// Charges one whole block at once and advances the start time by the block's hours. The
        /// hours are read as an int here, while CalculateFee divides by the decimal value.
        /// </summary>
        private static void AddHourFee(ref DateTime dKssj, ref decimal dFjHjfy, string[] strB1)
        {
            dFjHjfy = dFjHjfy + strB1[3].GetValueDecimal();
            dKssj = dKssj.AddHours(strB1[2].GetValueInt());
        }

        #endregion 计算分钟费用


        private void B大图标Click(object sender, EventArgs e)
        {
            // Every room ListView is a key of _hsTabContListView, so all tabs switch image lists
            // together.
            foreach (object v1 in _hsTabContListView.Keys) ((ListView) v1).LargeImageList = imageList1;
        }

        private void B中图标Click(object sender, EventArgs e)
        {
            foreach (object v1 in _hsTabContListView.Keys) ((ListView) v1).LargeImageList = imageList2;
        }

        private void B小图标Click(object sender, EventArgs e)
        {
            foreach (object v1 in _hsTabContListView.Keys) ((ListView) v1).LargeImageList = imageList3;
        }

        private void ButtonX4Click(object sender, EventArgs e)
        {
            // Redraws the rooms with an empty status code, then recomputes room charges as of the
            // current time.
            CsMainPic("");
            CalculateRoomCharges(DateTime.Now, "");
        }

        private void B显示可供Click(object sender, EventArgs e)
        {
            // Each display button passes the yyzt code that SumZt counts under the same label: 0
            // free, 1 occupied, 6 reserved, 7 disabled, 8 dirty.
            CsMainPic("0");
        }

        private void B显示预订Click(object sender, EventArgs e)
        {
            CsMainPic("6");
        }

        private void B显示脏台Click(object sender, EventArgs e)
        {
            CsMainPic("8");
        }

        private void B显示停用Click(object sender, EventArgs e)
        {
            CsMainPic("7");
        }

        private void ButtonX1Click(object sender, EventArgs e)
        {
            CsMainPic("");
        }

        private void B显示占用Click(object sender, EventArgs e)
        {
            CsMainPic("1");
        }


        /// <summary>
        /// Return jumps to the room whose name was typed. If it is found, the tab, the list item
        /// and the detail panel are switched to it. If not, the key is swallowed and focus stays in
        /// the box.
        /// </summary>
        private void TextBox1KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Single quotes are doubled so the name cannot break the DataTable filter
                // expression.
                DataRow[] dr = roomDetailTable.Select(string.Format("mc = '{0}'", textBox1.Text.Trim().Replace("'", "''")));
                if (dr.Length > 0)
                {
                    bool blFind = false;
                    foreach (object v1 in _hsTabContListView.Keys)
                    {
                        ListView listView = v1 as ListView;
                        if (listView != null)
                        {
                            foreach (ListViewItem lv2 in listView.Items)
                            {
                                // The room table match only confirms the name exists; the item
                                // itself is located by exact text across all tabs.
                                if (lv2.Text == textBox1.Text.Trim())
                                {
                                    tabControl1.SelectedTab = (TabItem)_hsTabContListView[listView];
                                    listView.Select();
                                    lv2.Selected = true;
                                    lv2.EnsureVisible();
                                    TextValue(dr[0]["mc"].ToString(), dr[0]["yyzt"].ToString());
                                    blFind = true;
                                }
                                // The two breaks stop both loops at the first match, so a name
                                // shown on several tabs selects only the first.
                                if (blFind) break;
                            }
                            if (blFind) break;
                        }
                    }
                    if(blFind)
                    {
                        return;
                    }
                }
                e.Handled = true;
                textBox1.Focus();
            }
        }

        /// <summary>
        /// Refreshes the status counters from roomDetailTable. Occupancy is occupied divided by
        /// total, times 100, to two places; for example, 3 of 8 rooms gives 37.5％.
        /// </summary>
        private void SumZt()
        {
            TableCountLabel.Text = roomDetailTable.Rows.Count.ToString();
            FreeCountLabel.Text = roomDetailTable.Compute("count(yyzt)", "yyzt='0'").GetValueInt().ToString();
            OccupiedCountLabel.Text = roomDetailTable.Compute("count(yyzt)", "yyzt='1'").GetValueInt().ToString();
            ReservedCountLabel.Text = roomDetailTable.Compute("count(yyzt)", "yyzt='6'").GetValueInt().ToString();
            DisabledCountLabel.Text = roomDetailTable.Compute("count(yyzt)", "yyzt='7'").GetValueInt().ToString();
            DirtyCountLabel.Text = roomDetailTable.Compute("count(yyzt)", "yyzt='8'").GetValueInt().ToString();
            OccupancyLabel.Text = (OccupiedCountLabel.Text.GetValueDecimal()/TableCountLabel.Text.GetValueDecimal()*100).Round(2).ToString() + @"％";
        }

        private void ButtonItem1Click(object sender, EventArgs e)
        {
            // Appends a time stamp to the notes and puts the caret at the end, so typing continues
            // after it.
            textBox2.Text = textBox2.Text + @"当前时间：" + DateTime.Now.GetDateTimeToString(19) + @" ";
            textBox2.Select(textBox2.Text.Length, 0);
            textBox2.Focus();
        }

        private void ButtonItem2Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the WebApp address from the application settings. A failure to start it is
                // swallowed, so the form keeps running.
                System.Diagnostics.Process.Start(ZnClgl.Properties.Settings.Default.WebApp);
            }
            catch
            {
            }
        }

        private void ButtonItem3Click(object sender, EventArgs e)
        {
            textBox2.Text = "";
            textBox2.Focus();
        }

        private void ButtonItem4Click(object sender, EventArgs e)
        {
            // Stores the trimmed notes text into _dtSyList under the pattern-named setting.
            ClClass.SaveSyList(_dtSyList,@"Czy_\w{2}_syyhsj",textBox2.Text.Trim(), true);
        }

        /// <summary>
        /// Opens a bill for the selected room. This only works when the room's yyzt is "0";
        /// otherwise a message is shown and nothing changes.
        /// </summary>
        private void B顾客开单Click(object sender, EventArgs e)
        {
            string[] strT1 = labelX2.Text.Split(' ');
            if (strT1.Length < 2 || string.IsNullOrEmpty(strT1[1].Trim()))
            {
                SkqMess.Message("请先选择包房！");
                return;
            }

            DataRow[] dr = roomDetailTable.Select(string.Format("mc = '{0}'", strT1[1]));
            if (dr.Length == 0) return;
            if (dr[0]["yyzt"].ToString() != "0")
            {
                SkqMess.Message(string.Format("此包房【{0}】非空闲状态不可开单消费！", dr[0]["yyzt"]));
                return;
            }

            // DelData runs for the room name before the new bill header is built.
            DelData(strT1[1]);

            // The header row is created but never added to memberBillMasterTable here; it is
            // passed to the opening dialog to fill in.
            DataRow drHyGdzb = memberBillMasterTable.NewRow();
            drHyGdzb["HYid"] = dr[0]["HYid"];
            drHyGdzb["mc"] = dr[0]["mc"];
            drHyGdzb["JfDjc"] = dr[0]["JfDjc"];

            // The room's HYid is looked up as JBMC in areaTable to get its price and discount
            // schemes. If there is no match, no price or scheme is set.
            DataRow[] drClFjzb = areaTable.Select(string.Format("JBMC = '{0}'", dr[0]["HYid"]));
            if (drClFjzb.Length > 0)
            {
                DataRow dr2 = drClFjzb[0];
                drHyGdzb["fjjg"] = dr2["fjjg"];
                drHyGdzb["Djc"] = 1;
                string strSytz = "";
                DataRow[] selectSy;
                // The discount scheme is chosen in priority order: holiday scheme sybzfz, then
                // weekday scheme sybzzl, then sybzfz2, then the default DjcYh, and finally "不优惠".
                // Each later step runs only while strSytz is still empty.
                if (!string.IsNullOrEmpty(dr2["sybzfz"].ToString().Trim()))
                {
                    selectSy = _dtSyList.Select("EJXH='sybzfz'");
                    if (selectSy.Length > 0 && !string.IsNullOrEmpty(selectSy[0]["EJBM"].ToString()))
                    {
                        // The holiday table is created on first use with bfid and sjdq columns,
                        // then filled from the sybzfz setting's EJBM text.
                        if (holidayTable == null)
                        {
                            holidayTable = new DataTable();
                            holidayTable.Columns.Add("bfid", System.Type.GetType("System.String"));
                            holidayTable.Columns.Add("sjdq", System.Type.GetType("System.String"));
                        }
                        ZnGeneral.StringToDataTable(selectSy[0]["EJBM"], ref holidayTable, true);
                        // The holiday scheme applies only when today's date string is listed in
                        // sjdq.
                        selectSy = holidayTable.Select(string.Format("sjdq='{0}'", DateTime.Now.GetDateTimeToString(10)));
                        if (selectSy.Length > 0)
                        {
                            strSytz = dr2["sybzfz"].ToString().Trim();
                        }
                    }
                }
                if(string.IsNullOrEmpty(strSytz) && (!string.IsNullOrEmpty(dr2["sybzzl"].ToString().Trim()) || !string.IsNullOrEmpty(dr2["sybzfz2"].ToString().Trim())))
                {
                    selectSy = _dtSyList.Select("EJXH='sybzzl'");
                    if (selectSy.Length > 0 && !string.IsNullOrEmpty(selectSy[0]["EJBM"].ToString()))
                    {
                        // The sybzzl setting holds two day lists split by '|'. The first list
                        // enables sybzzl and the second enables sybzfz2, each matched by finding
                        // strWeek inside the list.
                        string[] strT2 = selectSy[0]["EJBM"].ToString().Split('|');

                        if (!string.IsNullOrEmpty(dr2["sybzzl"].ToString().Trim()))
                        {
                            if (strT2[0].IndexOf(strWeek) > -1)
                            {
                                strSytz = dr2["sybzzl"].ToString().Trim();
                            }
                        }
                        if (string.IsNullOrEmpty(strSytz) && !string.IsNullOrEmpty(dr2["sybzfz2"].ToString().Trim()))
                        {
                            if (strT2[1].IndexOf(strWeek) > -1)
                            {
                                strSytz = dr2["sybzfz2"].ToString().Trim();
                            }
                        }
                    }
                }
                if (string.IsNullOrEmpty(strSytz) && !string.IsNullOrEmpty(dr2["DjcYh"].ToString().Trim()))
                {
                    strSytz = dr2["DjcYh"].ToString().Trim();
                }
                if(string.IsNullOrEmpty(strSytz))
                {
                    strSytz = "不优惠";
                }
                drHyGdzb["Syse"] = strSytz;
            }

            string strF = string.Format("mc = '{0}'", drHyGdzb["mc"]);
            // Narrows the bound bill view to this room's name.
            memberBillBindingSource.Filter = strF;

            if (staffTable == null)
            {
                // The staff list is loaded once and reused on later openings.
                staffTable = ZnCommon.ZnClass.MySql.GetDataTable(Strtb_yg);
            }
            Frm顾客开单 frmGkkd = new Frm顾客开单(drHyGdzb, @"Czy_\w{2}_gksd", staffTable, _dtSyList){Owner = this};
            // Only on OK is the room marked occupied on screen and in roomDetailTable, saved,
            // charged its opening fees, and recounted. Cancel leaves the room unchanged.
            if (frmGkkd.ShowDialog() == DialogResult.OK)
            {                
                FindListView(strT1[1], "1");
                dr[0]["yyzt"] = "1";
                _runsqlcommon.RunDataEdit(dr[0]);

                AddRoomFee(drHyGdzb);
                TextValue(dr[0]["mc"].ToString(), "1");
                SumZt();
                // blAdd from the dialog goes straight on to adding consumption for the same header
                // row.
                if (frmGkkd.blAdd)
                {
                    Frm增加消费 frm2 = new Frm增加消费(drHyGdzb, productTable, memberBillDetailTable, roomDetailTable);
                    frm2.ShowDialog();
                    frm2.Dispose();
                }
            }
            frmGkkd.Dispose();
        }

        /// <summary>
        /// Adds up to two detail lines flagged "jf": the room price fjjg and yfcje. Each has
        /// quantity 1 and xsbz 1, so DatarowJs gives no discount. A line is added only when its
        /// amount is above zero. After that, AddRoomCharge may add a discount-scheme line.
        /// </summary>
        private void AddRoomFee(DataRow drHyGdzb)
        {
            decimal dSygc = drHyGdzb["fjjg"].GetValueDecimal();
            if (dSygc > 0)
            {
                DataRow drHyGdmx = memberBillDetailTable.NewRow();
                drHyGdmx["Hysh"] = drHyGdzb["Hysh"];
                drHyGdmx["mc"] = drHyGdzb["mc"];
                drHyGdmx["bsl"] = 1;
                drHyGdmx["Ysj"] = dSygc;
                drHyGdmx["xsbz"] = 1;
                drHyGdmx["jfdjc"] = drHyGdzb["jfdjc"];
                drHyGdmx["Flid"] = "jf";
                drHyGdmx["lrrq"] = drHyGdzb["lrrq"];
                drHyGdmx["czy"] = ZnPublicClass.StrCzy;
                DatarowJs(ref drHyGdmx);
                memberBillDetailTable.Rows.Add(drHyGdmx);
                _runsqlcommon.RunDataAdd(drHyGdmx);
            }

            decimal dYfcje = drHyGdzb["yfcje"].GetValueDecimal();
            if (dYfcje > 0)
            {
                DataRow drHyGdmx = memberBillDetailTable.NewRow();
                drHyGdmx["Hysh"] = drHyGdzb["Hysh"];
                drHyGdmx["mc"] = drHyGdzb["mc"];
                drHyGdmx["bsl"] = 1;
                drHyGdmx["Ysj"] = dYfcje;
                drHyGdmx["xsbz"] = 1;
                drHyGdmx["jfdjc"] = drHyGdzb["jfdjc"];
                drHyGdmx["Flid"] = "jf";
                drHyGdmx["lrrq"] = drHyGdzb["lrrq"];
                drHyGdmx["czy"] = ZnPublicClass.StrCzy;
                DatarowJs(ref drHyGdmx);
                memberBillDetailTable.Rows.Add(drHyGdmx);
                // RunDataAdd's result is kept in xh for this line.
                drHyGdmx["xh"] = _runsqlcommon.RunDataAdd(drHyGdmx);
            }

            AddRoomCharge(drHyGdzb);
        }

        /// <summary>
        /// Adds a "carg" line only when a real discount scheme is set and yfcje is zero. The line
        /// is tied to the header by ClMxBh = header Id and KssjTime. Returns the new row, or null
        /// when no line is added.
        /// </summary>
        private DataRow AddRoomCharge(DataRow drHyGdzb)
        {
            DataRow drHyGdmx = null;
            if (!string.IsNullOrEmpty(drHyGdzb["Syse"].ToString().Trim()) && drHyGdzb["Syse"].ToString().Trim() != "不优惠" && drHyGdzb["yfcje"].GetValueDecimal() == 0)
            {
                drHyGdmx = memberBillDetailTable.NewRow();
                drHyGdmx["Hysh"] = drHyGdzb["Hysh"];
                drHyGdmx["bsl"] = 1;
                drHyGdmx["xsbz"] = 1;
                drHyGdmx["jfdjc"] = drHyGdzb["jfdjc"];
                drHyGdmx["lrrq"] = drHyGdzb["lrrq"];
                drHyGdmx["czy"] = ZnPublicClass.StrCzy;
                drHyGdmx["Flid"] = "carg";
                drHyGdmx["mc"] = drHyGdzb["mc"];
                drHyGdmx["ClMxBh"] = drHyGdzb["Id"];
                drHyGdmx["KssjTime"] = drHyGdzb["KssjTime"];
                DatarowJs(ref drHyGdmx);
                memberBillDetailTable.Rows.Add(drHyGdmx);
                drHyGdmx["xh"] = _runsqlcommon.RunDataAdd(drHyGdmx);
            }
            return drHyGdmx;
        }

        /// <summary>
        /// Prices a detail line. Yfje is bsl × Ysj, zhe is the part removed by xsbz, Ssje is Yfje −
        /// zhe, and chb is bsl × jjcb. Example: bsl 2, Ysj 30, xsbz 0.8 gives Yfje 60, zhe 12, Ssje
        /// 48.
        /// </summary>
        public static void DatarowJs(ref DataRow drHyGdmx)
        {
            drHyGdmx["Yfje"] = Math.Round(drHyGdmx["bsl"].GetValueDecimal() * drHyGdmx["Ysj"].GetValueDecimal(), 2);
            drHyGdmx["zhe"] = Math.Round(drHyGdmx["Yfje"].GetValueDecimal() * (1 - drHyGdmx["xsbz"].GetValueDecimal()), 2);
            drHyGdmx["Ssje"] = drHyGdmx["Yfje"].GetValueDecimal() - drHyGdmx["zhe"].GetValueDecimal();
            drHyGdmx["chb"] = Math.Round(drHyGdmx["bsl"].GetValueDecimal() * drHyGdmx["jjcb"].GetValueDecimal(), 2);
        }


        /// <summary>
        /// Selects every item named strMc on every tab, sets its icon for the status, and stores
        /// the status code in Tag.
        /// </summary>
        internal void FindListView(string strMc, string strZt)
        {
            foreach (object v1 in _hsTabContListView.Keys)
            {
                ListView listView = v1 as ListView;
                if (listView != null)
                    foreach (ListViewItem lv1 in listView.Items)
                    {
                        // There is no break, so duplicate names on several tabs are all updated.
                        if (lv1.Text == strMc)
                        {
                            listView.Select();
                            lv1.Selected = true;
                            lv1.EnsureVisible();
                            lv1.ImageIndex = GetListViewImageIndex(strZt);
                            lv1.Tag = strZt;
                        }
                    }
            }
        }




        /// <summary>
        /// Adds consumption to the selected room. This requires yyzt "1" and an existing bill
        /// header with the same name; if no header is found, nothing happens.
        /// </summary>
        private void B增加消费Click(object sender, EventArgs e)
        {
            string[] strT1 = labelX2.Text.Split(' ');
            if (strT1.Length < 2 || string.IsNullOrEmpty(strT1[1].Trim()))
            {
                SkqMess.Message("请先选择包房！");
                return;
            }

            DataRow[] dr = roomDetailTable.Select(string.Format("mc = '{0}'", strT1[1]));
            if (dr.Length == 0) return;
            if (dr[0]["yyzt"].ToString() != "1")
            {
                SkqMess.Message(string.Format("此包房【{0}】非使用状态不可增加消费！", dr[0]["yyzt"]));
                return;
            }

            // dr now holds bill header rows, not room rows.
            dr = memberBillMasterTable.Select(string.Format("mc = '{0}'", strT1[1]));
            if (dr.Length > 0)
            {
                var frmZjxf = new Frm增加消费(dr[0], productTable, memberBillDetailTable, roomDetailTable){Owner = this};
                frmZjxf.ShowDialog();
                frmZjxf.Dispose();
            }
        }
    }
}
