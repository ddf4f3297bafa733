/*
 * Main table-service form. On load it reads the dictionaries and the open bills with their detail
 * rows, builds one tab with a ListView per area, and binds the detail grid. Selecting a table
 * shows its bill summary and filters the grid to its rows through TextValue and MxRef.
 * CalculateRoomCharges walks forward from each bill's charge-row start through configured hour
 * bands, adding fees through CalculateFee or AddHourFee. It then caps and rounds the amount and
 * writes it to both amount columns. The DataTables held here are the in-memory state that the menu
 * handlers update together with the database.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using C1.Win.C1FlexGrid;
using ZnCommon.MyControl;
using ZnDatabaseConnection;
using ZnCommon.ZnClass;
using ZnTcProc.MyForm;
using ZnDatabaseConnection.ZnPub;
using ZnTcProc.D商品管理;

namespace ZnClgl
{
    /// <summary> 菜单主页面
    /// ZnClgl.FrmClMain
    /// </summary>
    public partial class FrmClMain : Form
    {
        /// <summary>
        /// One helper used for all row edits, deletes and raw statements against the database.
        /// </summary>
        private readonly RunSqlCommon _runsqlcommon = new RunSqlCommon();
        /// <summary>
        /// The BId 0 row of _dtSyList holds this station's device name. areaTable rows become tabs,
        /// roomDetailTable rows become list items carrying yyzt, and chargeTypeTable is looked up
        /// by LbBh.
        /// </summary>
        private DataTable _dtSyList, areaTable, roomDetailTable, chargeTypeTable, holidayTable;
        private DataTable productTable = null;
        /// <summary>
        /// Open bill headers (ZdZt '占用中') and their detail rows; the detail table feeds
        /// memberBillBindingSource and so the grid.
        /// </summary>
        private DataTable memberBillMasterTable, memberBillDetailTable;
        private readonly BindingSource memberBillBindingSource = new BindingSource();
        /// <summary>
        /// Maps each area ListView to its tab; it is rebuilt by CsMainPic and read on tab change to
        /// clear selections.
        /// </summary>
        private Hashtable _hsTabContListView;
        private DataTable staffTable, mergedBillTable;
        private string strWeek;
        private DataTable memberReservationTable;
        /// <summary>
        /// Query for active operators, ordered by px; used by the edit-bill dialog.
        /// </summary>
        private const string Strtb_yg = "select mszdm as SPBM from PM_XTCZY where zt='1' order by px"; //员工
        public FrmMain _frmMain;

        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.TabControl tabControl2;
        private TabControlPanel tabControlPanel3;
        private TabItem tabItem3;
        private TabControlPanel tabControlPanel4;
        private TabItem tabItem4;
        private MyPanel myPanel1;
        private MyPanel myPanel2;
        private PanelEx panelEx1;
        private LabelX labelX1;
        private PanelEx panelEx2;
        private LabelX labelX2;
        private System.Windows.Forms.TextBox textBox1;
        private LabelX labelX14;
        private LabelX labelX13;
        private LabelX labelX12;
        private LabelX labelX11;
        private LabelX labelX10;
        private LabelX labelX9;
        private PanelEx panelEx3;
        private LabelX labelX8;
        private LabelX labelX7;
        private LabelX labelX6;
        private LabelX labelX5;
        private LabelX labelX4;
        private LabelX labelX3;
        private ToolStrip toolStrip1;
        private ToolStripButton B顾客开单;
        private ToolStripButton B增加消费;
        private ToolStripButton B宾客结账;
        private ToolStripButton B吧台销售;
        private ToolStripButton B预订管理;
        private ToolStripButton B会员管理;
        private ToolStripButton B营业查询;
        private ToolStripButton B商品管理;
        private ToolStripButton B财务管理;
        private ToolStripButton B系统设置;
        private ToolStripButton B前台交班;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private PanelEx panelEx4;
        private ButtonX buttonX2;
        private ButtonX buttonX1;
        private ButtonX buttonX4;
        private ButtonX buttonX3;
        private ButtonItem B大图标;
        private ButtonItem B显示可供;
        private LabelX labelX15;
        private ButtonItem B中图标;
        private ButtonItem B小图标;
        private ButtonItem B显示占用;
        private ButtonItem B显示预订;
        private ButtonItem B显示脏台;
        private ButtonItem B显示停用;
        private MyC1FlexGrid myC1FlexGrid1;
        private System.Windows.Forms.Panel panel1;
        private PanelEx panelEx5;
        private ExpandableSplitter expandableSplitter2;
        private LabelX labelX16;
        private TabControlPanel tabControlPanel1;
        private TabItem tabItem1;
        private TabControlPanel tabControlPanel2;
        private TabItem tabItem2;
        private ImageList imageList1;
        private ImageList imageList2;
        private ImageList imageList3;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem S宾客结账;
        private ToolStripMenuItem S增加消费;
        private ToolStripMenuItem S顾客开单;
        private ToolStripMenuItem M宾客预订;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem B修改登记;
        private ToolStripMenuItem B更换餐台;
        private ToolStripMenuItem B餐台状态;
        private ToolStripSeparator toolStripMenuItem6;
        private ToolStripMenuItem S合并账单;
        private ToolStripSeparator toolStripMenuItem7;
        private ToolStripMenuItem B打印清单;
        private System.Windows.Forms.Label TotalLabel;
        private System.Windows.Forms.Label ConsumptionLabel;
        private System.Windows.Forms.Label DurationLabel;
        private System.Windows.Forms.Label StartTimeLabel;
        private System.Windows.Forms.Label ChargeTypeLabel;
        private System.Windows.Forms.Label PersonsLabel;
        private LabelX labelX17;
        private System.Windows.Forms.Label OccupancyLabel;
        private System.Windows.Forms.Label DirtyCountLabel;
        private System.Windows.Forms.Label DisabledCountLabel;
        private System.Windows.Forms.Label ReservedCountLabel;
        private System.Windows.Forms.Label OccupiedCountLabel;
        private System.Windows.Forms.Label FreeCountLabel;
        private System.Windows.Forms.Label TableCountLabel;
        private Bar mainBar;
        private ButtonItem buttonItem1;
        private ButtonItem buttonItem2;
        private ButtonItem buttonItem3;
        private ButtonItem buttonItem4;
        private System.Windows.Forms.TextBox textBox2;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem M取消开单;
        private System.Windows.Forms.Panel panel2;
        private ExpandableSplitter expandableSplitter1;
        private System.Windows.Forms.Timer timer1;

        public FrmClMain(FrmMain frmMain)
        {
            _frmMain = frmMain;
            InitializeComponent();
            labelX16.Text = "";
        }

        #region 窗体加载
        private void FrmClMainLoad(object sender, EventArgs e)
        {
            // Dictionaries are loaded first, because CsMainPic and CalculateRoomCharges read
            // areaTable, roomDetailTable and chargeTypeTable.
            GetDtDict();

            strWeek = ZnGeneral.GetWeekZn(DateTime.Now);  //获取星期几
            productTable = SpClass.GetJcYpxxbQtXs();

            memberBillMasterTable = MySql.GetDataTable("select * from Cl_Hyzdzb where ZdZt = '占用中'"); //获取会员挂单表
            memberBillDetailTable = MySql.GetDataTable("select * from Cl_Hyzdmx where BId > 0"); //获取会员挂单明细
            memberBillBindingSource.DataSource = memberBillDetailTable;
            // The grid view stays sorted by LsId while filters are changed.
            memberBillBindingSource.Sort = "LsId ASC";
            ZnCommon.ZnClass.MyC1GridClass.GetC1FlexGrid(myC1FlexGrid1, memberBillBindingSource, "Cl_Hyzdmx", new string[0]); //列表
            // Owner draw makes the grid call myC1FlexGrid1_OwnerDrawCell for row colouring.
            myC1FlexGrid1.DrawMode = DrawModeEnum.OwnerDraw;
            myC1FlexGrid1.ExtendLastCol = true;
            // Builds every area tab with all tables, with no status filter.
            CsMainPic(""); //初始化行列表

            // The device name shown in textBox2 comes from the first station row with BId 0, if
            // there is one.
            DataRow[] drSySz = _dtSyList.Select("BId = 0");  //获取设置单元
            if (drSySz.Length > 0)
            {
                textBox2.Text = drSySz[0]["Sbmc"].ToString(); //设置 设备名称
            }
            // Brings every open bill's room fee up to now once at startup; after that the timer
            // repeats it.
            CalculateRoomCharges(DateTime.Now, ""); //计算房价

            ApplyPermissions();
        }

        //权限
        public void ApplyPermissions()
        {
            ZnGeneral.QxToolStrip(toolStrip1);
            ZnGeneral.QxContextMenuStrip(contextMenuStrip1);
        }
        #endregion

        #region 获取数据字典
        /// <summary>
        /// 获取数据字典
        /// </summary>
        private void GetDtDict()
        {
            // Also called after the settings dialog; roomDetailTable is reloaded once more by
            // GetHyYd inside CsMainPic.
            _dtSyList = MySql.GetDataTable(SkyConst.SqlSyList); //站点管理 (按工作站编号排序)
            areaTable = MySql.GetDataTable(SkyConst.SqlClArea); //区域 (按分类编号排序)
            roomDetailTable = MySql.GetDataTable(SkyConst.SqlClTable);//房间 (按区域编号,排序ID 排序)
            mergedBillTable = MySql.GetDataTable(SkyConst.SqlClZdhb); //组对
            chargeTypeTable = MySql.GetDataTable(SkyConst.SqlClFjf);//计费类型 (按排序ID排序)
        }
        #endregion

        #region 生成行列区
        /// <summary>
        /// 生成行列区
        /// </summary>
        private void CsMainPic(string strZd = "")
        {
            // GetHyYd runs first so the table statuses used for the icons already include expired
            // and current reservations.
            GetHyYd();
            tabControl1.Tabs.Clear(); //清除原来页
            // A new map is built on each rebuild, so ListViews from the cleared tabs are no longer
            // referenced.
            _hsTabContListView = new Hashtable();
            for (int i = 0; i < areaTable.Rows.Count; i++) //新增页
            {
                DataRow dr = areaTable.Rows[i];
                // Tabs are created in area-row order after Clear, so Tabs[i] below is the tab for
                // area row i.
                tabControl1.CreateTab(dr["LbMc"].ToString());
                ListView lv = new ListView
                {
                    BackColor = Color.White,
                    Dock = DockStyle.Fill,
                    LargeImageList = imageList1,
                    View = View.LargeIcon,
                    AutoArrange = false, //将图标在下拉列表中的位置按行或列进行排序
                    LabelWrap = false, //是否换行
                    MultiSelect = false, //多选
                    HideSelection = false // 获取或设置一个值(当控件失去焦点时),该值指示选定项是否仍以高亮显示
                };
                lv.MouseClick += ListView1MouseClick;

                // Double-clicking a table opens the same handler as the open-bill toolbar button.
                lv.MouseDoubleClick += B顾客开单Click;
                lv.SelectedIndexChanged += ListView1SelectedIndexChanged;
                _hsTabContListView.Add(lv, tabControl1.Tabs[i]);
                tabControl1.Tabs[i].AttachedControl.Controls.Add(lv);

                // Tables belong to an area when their LbId equals the area's BId; a non-empty
                // strZd also limits the list to that yyzt.
                string strSql = string.Format("LbId = {0}", dr["BId"]);
                if (!string.IsNullOrEmpty(strZd))
                {
                    strSql += string.Format(" and yyzt = '{0}'", strZd);
                }

                DataRow[] drA = roomDetailTable.Select(strSql);
                SetListView(lv, drA);
            }
            SumZt();
            //选中第一个的区域
            TabControl1SelectedTabChanged(new object(), new TabStripTabChangedEventArgs(null, null, eEventSource.Code));
            TextValue("", "");
        }

        //设置列表
        private void SetListView(ListView lv, DataRow[] drA)
        {
            lv.Items.Clear();
            if (drA.Length > 0)
            {
                for (int i = 0; i < drA.Length; i++)
                {
                    DataRow dr = drA[i];
                    ListViewItem item = new ListViewItem(dr["mc"].ToString())
                    {
                        ImageIndex = 0,
                        Tag = dr["yyzt"].ToString()
                    };

                    //添加子项
                    for (int j = 2; j < dr.Table.Columns.Count; j++)
                    {
                        item.SubItems.Add(dr[j].ToString());
                    }
                    // The image index set from yyzt replaces the 0 set in the initializer.
                    item.ImageIndex = GetListViewImageIndex(dr["yyzt"].ToString());
                    lv.Items.Add(item);
                }
            }
        }

        //点击鼠标右键弹出右键菜单
        private void ListView1MouseClick(object sender, MouseEventArgs e)
        {
            ListView lv = sender as ListView;

            if (e.Button == MouseButtons.Right)
            {
                // The context menu opens only when the right click lands on an item, so
                // GetListViewItem usually finds a selection.
                if (lv != null && lv.GetItemAt(e.X, e.Y) != null)
                {
                    contextMenuStrip1.Show(lv, new Point(e.X, e.Y));
                }
            }
        }

        private void ListView1SelectedIndexChanged(object sender, EventArgs e)
        {
            ListView lv = sender as ListView;

            if (lv != null && lv.SelectedIndices.Count > 0)
            {
                // Passes the item's stored yyzt, so only open tables ("1") show bill details.
                TextValue(lv.SelectedItems[0].Text, lv.SelectedItems[0].Tag.ToString());
            }
            else
            {
                TextValue("", "");
            }
        }
        #endregion

        #region 智能标签栏
        /// <summary>
        /// 智能标签栏
        /// </summary>
        private void TextValue(string strMc, string strTag)
        {
            // Writes "area table" with one space; the menu handlers split on that space to read
            // the table name.
            labelX2.Text = tabControl1.SelectedTab.Text + " " + strMc;
            if (strTag == "1")
            {
                DataRow[] drA = memberBillMasterTable.Select(string.Format("mc = '{0}' ", strMc)); //获取会员挂单
                if (drA.Length > 0)
                {
                    DataRow dr = drA[0];
                    // Shows the ClZdrs value with no decimals, for example 4.0 as "人均:4".
                    PersonsLabel.Text = "人均:" + (DataConversion.GetValueDecimal(dr["ClZdrs"]).ToString("F0"));  //显示人均
                    DateTime dTime = DataConversion.GetValueDateTime(dr["KssjTime"]); //开始时间
                    // The "D" format shows a long date without the time of day.
                    StartTimeLabel.Text = dTime.ToString("D"); //开始时间
                    DurationLabel.Text = GetTimeJg(dTime); //计算时间间隔
                    ConsumptionLabel.Text = "总消费：" + DataConversion.GetValueDecimal(dr["ClZdje"]).ToString("F2"); //总金额
                    ChargeTypeLabel.Text = dr["FjmxLx"].ToString();
                }
                MxRef(strMc);
            }
            else
            {
                PersonsLabel.Text = "";
                ChargeTypeLabel.Text = "";
                StartTimeLabel.Text = "";
                DurationLabel.Text = "";
                ConsumptionLabel.Text = "";
                TotalLabel.Text = "";
                labelX16.Text = "";
                // Any status other than "1" clears the panel and filters the grid by a fixed
                // ClMxBh value instead of removing the filter.
                memberBillBindingSource.Filter = "ClMxBh = 'zzz'";
            }
        }

        //明细刷新
        private void MyC1FlexGrid1AfterDataRefresh(object sender, ListChangedEventArgs e)
        {
            // After the grid data changes, the table name is read back from the label so the
            // totals shown stay in step.
            string[] ss = labelX2.Text.Split(' '); //字符串对象 点点 分离出餐台号
            if (ss.Length > 1 && !string.IsNullOrEmpty(ss[1].Trim()))
            {
                MxRef(ss[1].Trim());
            }
        }

        //明细刷新
        private void MxRef(string strMc)
        {
            if (!string.IsNullOrEmpty(strMc))
            {
                string strSql = string.Format("mc = '{0}' ", strMc);
                memberBillBindingSource.Filter = strSql;  //过滤
                // Yfje is summed as the running consumption and Ssje as the bill total, over the
                // same mc filter used for the grid.
                decimal sumJe = DataConversion.GetValueDecimal(memberBillDetailTable.Compute("SUM(Yfje)", strSql));
                decimal sumZJe = DataConversion.GetValueDecimal(memberBillDetailTable.Compute("SUM(Ssje)", strSql));
                labelX16.Text = string.Format("{0} : [消费累加：{1}] [账单总额：{2}]", strMc, sumJe, sumZJe);
                TotalLabel.Text = "合计：" + sumZJe.ToString("F2");
            }
        }
        #endregion

        #region 计算间隔时间
        /// <summary>
        /// 计算间隔时间
        /// </summary>
        private string GetTimeJg(DateTime date)
        {
            // Duration keeps the span positive even if the start lies in the future. For example,
            // a start of 10:15 with now 12:40 gives "2小时25分钟", and a span of 26h30m gives
            // "26小时30分钟".
            TimeSpan t1 = new TimeSpan(date.Ticks);
            TimeSpan t2 = new TimeSpan(DateTime.Now.Ticks);
            TimeSpan t3 = t2.Subtract(t1).Duration();

            return (int)t3.TotalHours + "小时" + t3.Minutes + "分钟";
        }
        #endregion
        #region 图片列表索引
        //图片列表索引
        public static int GetListViewImageIndex(string strLx)
        {
            // A status that is not listed falls back to image 0, the same as "8".
            int iIndex = 0;
            switch (strLx)
            {
                case "8":
                    iIndex = 0;
                    break;
                case "0":
                    iIndex = 1;
                    break;
                case "1":
                    iIndex = 2;
                    break;
                case "6":
                    iIndex = 3;
                    break;
                case "7":
                    iIndex = 4;
                    break;
            }
            return iIndex;
        }
        #endregion

        #region 按键事件
        //按键事件
        private void FrmClMainKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // F12 clears textBox1 and moves focus to it.
                case Keys.F12:
                    textBox1.Text = "";
                    textBox1.Focus();
                    break;
            }
        }

        #endregion

        #region 选中区域
        //选中区域
        private void TabControl1SelectedTabChanged(object sender, TabStripTabChangedEventArgs e)
        {
            // Shows only the area name and deselects the item in every area list, so no table
            // stays current after switching tabs.
            if (tabControl1.SelectedTab != null)
            {
                labelX2.Text = tabControl1.SelectedTab.Text;
                TextValue("", "");
                if (_hsTabContListView != null)
                {
                    foreach (object o in _hsTabContListView.Keys)
                    {
                        var lv = o as ListView;
                        if (lv != null && lv.SelectedItems.Count > 0)
                        {
                            lv.SelectedItems[0].Selected = false;
                        }
                    }
                }
            }
        }
        #endregion

        #region 计算房价
        /// <summary>
        /// 计算房价
        /// </summary>
        /// <param name="dTime">计算到几点</param>
        /// <param name="str餐台号">餐台号为空则 全部计算</param>
        private void CalculateRoomCharges(DateTime dTime, string str餐台号)
        {
            // "1=1" lets the optional table filter be appended with "and".
            string strSql = "1=1";
            if (!string.IsNullOrEmpty(str餐台号))
            {
                strSql += string.Format(" and mc = '{0}'", str餐台号);
            }
            if (memberBillMasterTable != null)
            {
                DataRow[] drA = memberBillMasterTable.Select(strSql);//获得需要计算的台

                foreach (DataRow row in drA)//遍历查询到的需要计算台
                {
                    //获取计费类型
                    DataRow[] drBa = chargeTypeTable.Select(string.Format("LbBh ='{0}'", row["FjmxLx"]));
                    if (drBa.Length > 0)
                    {
                        DataRow drLx = drBa[0];//获取计费类型
                        //获取单元房价明细项
                        drBa = memberBillDetailTable.Select(string.Format("ClMxBh = '{0}'", row["Id"]));
                        DataRow drHyGdmx; //用于操作房价明细项
                        if (drBa.Length > 0)
                        {
                            drHyGdmx = drBa[0]; //有房价项就取出该项
                        }
                        else
                        {
                            drHyGdmx = AddRoomCharge(row);//没房价项就新增
                            if (drHyGdmx == null) continue; //预付场金额不计时
                        }

                        // When CzBz is true, both amounts are zeroed in memory only; this branch
                        // does not call RunDataEdit.
                        if (DataConversion.GetValueBool(drHyGdmx["CzBz"])) //如果操作和明细的操作相符 当前项的折后价和原价全部清零
                        {
                            drHyGdmx["Yfje"] = 0;
                            drHyGdmx["Ssje"] = 0;
                        }
                        else //操作和明细的操作不同则 计算
                        {
                            // Billing starts FpSj minutes after the charge row's KssjTime; for
                            // example, 14:00 with FpSj 15 starts at 14:15.
                            DateTime dtTimeKssj = DataConversion.GetValueDateTime(drHyGdmx["KssjTime"]).AddMinutes(DataConversion.GetValueInt(drLx["FpSj"]));
                            //计算(时间=明细开始时间+(开房时间需要的时间((计费类型)))什么时候计算到系统时间dTime)
                            decimal je = 0;

                            //获取节假日不同时段价格的时间段
                            string[] strJjr = drLx["Jjr"].ToString().Split(',');
                            // Each band string is split on commas; a band is used only if it has
                            // at least four parts and its first two parts are longer than one
                            // character.
                            string[] strFum = drLx["Fum"].ToString().Split(',');
                            string[] strEm = drLx["Em"].ToString().Split(',');
                            string[] strSm = drLx["Sm"].ToString().Split(',');
                            // Fjfkj needs at least three comma parts; the first three are read as
                            // an int and two flags, in that order.
                            string[] strFjfApp = drLx["Fjfkj"].ToString().Split(','); //(格式：计算类型,几点钟之前算在一起,开几个钟头扣除一次价格,全时段) 
                            int iJfjgsj = DataConversion.GetValueInt(strFjfApp[0]); //开几个钟头扣除一次价格 秒
                            bool blQesq = DataConversion.GetValueBool(strFjfApp[1]); //几点钟之前算在一起
                            bool blYbsq = DataConversion.GetValueBool(strFjfApp[2]); //全时段

                            #region 循环计算房价
                            // Carried across loop passes and passed to every CalculateFee call, so
                            // time counted in earlier bands affects later ones for 包房 types.
                            int iFkstzsc = 0; //分开台增加计算时段使用的时间
                            // The loop relies on CalculateFee and AddHourFee moving dtTimeKssj
                            // forward by ref; otherwise only the out-of-band branch advances it.
                            while (dtTimeKssj < dTime) //(明细开始时间+计算费用需要时间 < 当前时刻)
                            {
                                // Only the hour of dtTimeKssj is compared, and bands are tried in
                                // this order with the first match winning. Jjr matches from its
                                // start hour inclusive, the other bands only after it, and all
                                // bands through the end hour. For bands 18 to 22, hour 18 matches
                                // Jjr but not Fum.
                                if (strJjr.Length >= 4 && strJjr[0].Trim().Length > 1 && strJjr[1].Trim().Length > 1 && dtTimeKssj.Hour >= DataConversion.GetValueInt(strJjr[0].Substring(0, 2)) && !(dtTimeKssj.Hour > DataConversion.GetValueInt(strJjr[1].Substring(0, 2)))) //节假日
                                {
                                    // Compares the charge type row's own FjmxLx with 包房 to choose
                                    // the accumulating calculation.
                                    if (drLx["FjmxLx"].ToString() == "包房") //包房 就要将(开台以来所有时段的时间累加待用)
                                    {
                                        iFkstzsc = CalculateFee(iFkstzsc, blQesq, iJfjgsj, blYbsq, ref dtTimeKssj, ref je, strJjr);
                                    }
                                    else //不是包房 就不用累加时间对比
                                    {
                                        AddHourFee(ref dtTimeKssj, ref je, strJjr);
                                    }
                                }
                                else if (strFum.Length >= 4 && strFum[0].Trim().Length > 1 && strFum[1].Trim().Length > 1 && dtTimeKssj.Hour > DataConversion.GetValueInt(strFum[0].Substring(0, 2)) && !(dtTimeKssj.Hour > DataConversion.GetValueInt(strFum[1].Substring(0, 2)))) //周五
                                {
                                    if (drLx["FjmxLx"].ToString() == "包房") //包房 就要将(开台以来所有时段的时间累加待用)
                                    {
                                        iFkstzsc = CalculateFee(iFkstzsc, blQesq, iJfjgsj, blYbsq, ref dtTimeKssj, ref je, strFum);
                                    }
                                    else
                                    {
                                        AddHourFee(ref dtTimeKssj, ref je, strFum);
                                    }
                                }
                                else if (strEm.Length >= 4 && strEm[0].Trim().Length > 1 && strEm[1].Trim().Length > 1 && dtTimeKssj.Hour > DataConversion.GetValueInt(strEm[0].Substring(0, 2)) && !(dtTimeKssj.Hour > DataConversion.GetValueInt(strEm[1].Substring(0, 2)))) //周二~周五
                                {
                                    if (drLx["FjmxLx"].ToString() == "包房") //包房 就要将(开台以来所有时段的时间累加待用)
                                    {
                                        iFkstzsc = CalculateFee(iFkstzsc, blQesq, iJfjgsj, blYbsq, ref dtTimeKssj, ref je, strEm);
                                    }
                                    else
                                    {
                                        AddHourFee(ref dtTimeKssj, ref je, strEm);
                                    }
                                }
                                else if (strSm.Length >= 4 && strSm[0].Trim().Length > 1 && strSm[1].Trim().Length > 1 && dtTimeKssj.Hour > DataConversion.GetValueInt(strSm[0].Substring(0, 2)) && !(dtTimeKssj.Hour > DataConversion.GetValueInt(strSm[1].Substring(0, 2)))) //周六
                                {
                                    if (drLx["FjmxLx"].ToString() == "包房") //包房 就要将(开台以来所有时段的时间累加待用)
                                    {
                                        iFkstzsc = CalculateFee(iFkstzsc, blQesq, iJfjgsj, blYbsq, ref dtTimeKssj, ref je, strSm);
                                    }
                                    else
                                    {
                                        AddHourFee(ref dtTimeKssj, ref je, strSm);
                                    }
                                }
                                else //不在任何时段不计费，跳到下一整点
                                {
                                    // Jumps to the next whole hour; for example, 14:20 becomes
                                    // 15:00 and is tested again.
                                    dtTimeKssj = dtTimeKssj.Date.AddHours(dtTimeKssj.Hour + 1);
                                }

                            }
                            #endregion
                            #region 当前价格超过上限就取上限
                            bool blScsx = DataConversion.GetValueBool(drLx["Scsx"]);
                            decimal dScsxj = DataConversion.GetValueDecimal(drLx["Scsxj"]);

                            // With the cap flag on, a fee above Scsxj is cut to it; for example,
                            // 260 with Scsxj 200 becomes 200.
                            if (blScsx && (dScsxj < je))
                            {
                                je = dScsxj;
                            }

                            if (DataConversion.GetValueBool(drLx["Zhecd"])) //折后价四舍五入
                            {
                                // Midpoint values round away from zero, so 12.5 becomes 13.
                                je = Math.Round(je, MidpointRounding.AwayFromZero); //四舍五入
                            }

                            if (DataConversion.GetValueBool(drLx["Zhjm"])) //折后价进埋
                            {
                                // Applied after rounding when both flags are set; on its own, 12.5
                                // becomes 12.
                                je = Math.Floor(je); //向下舍入 含义 : 返回小于或等于指定数字的最大整数。
                            }
                            #endregion

                            //原价、折后价都给当前价格
                            drHyGdmx["Yfje"] = je;
                            // The original and discounted amounts both receive the computed fee.
                            drHyGdmx["Ssje"] = je;

                            // A row whose BId is 0 keeps its new amounts only in memory.
                            if (drHyGdmx != null && (DataConversion.GetValueInt(drHyGdmx["BId"]) != 0))
                            {
                                _runsqlcommon.RunDataEdit(drHyGdmx);
                            }
                        }
                    }
                }
            }
        }
        #endregion

    }
}
