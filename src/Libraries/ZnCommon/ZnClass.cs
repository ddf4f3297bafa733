/*
 * Shared helpers for the WinForms front end. They hold process-wide state: the logged-in operator
 * code in StrCzy and the MySQL connection string in StringMess. They also provide salted PBKDF2
 * password hashing, query loading into DataTables, fixed SQL texts, exception handlers that mail
 * the error, and grid, toolbar and print utilities. StringMess must be set before any MySql call,
 * because every query opens its own connection from it. QxToolStrip also needs StrCzy to have been
 * set at login.
 */
using System;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using MySqlConnector;
using SkqExtensions;
using ZnClgl.Properties;
using ZnCommon.MyControl;

namespace ZnCommon.ZnClass
{
    public static class ZnPublicClass
    {
        /// <summary>
        /// 当前操作员代码
        /// </summary>
        public static string StrCzy = "";

        /// <summary>
        /// Connection string read by every MySql.Open call; it stays empty until SetStringMess or a
        /// direct assignment fills it.
        /// </summary>
        public static string StringMess;

        /// <summary>
        /// 从配置文件的连接字符串设置数据库连接
        /// </summary>
        public static void SetStringMess(string strName)
        {
            // For a name missing from the config file the collection returns null, so reading
            // ConnectionString then throws NullReferenceException.
            StringMess = ConfigurationManager.ConnectionStrings[strName].ConnectionString;
        }

        /// <summary>
        /// 密码的加盐散列（PBKDF2），存为"盐:散列"；strHash 为已存的散列时用其盐，为空时取新盐
        /// </summary>
        public static string HashMm(string strMm, string strHash)
        {
            byte[] salt = new byte[16];
            // Null or empty means a new password, so a fresh random salt is drawn. Otherwise the
            // stored value's salt is reused, so hashing the same password again gives the
            // identical string, which is how FrmLogin checks a login.
            if (string.IsNullOrEmpty(strHash))
            {
                new RNGCryptoServiceProvider().GetBytes(salt);
            }
            else
            {
                // Only the text before the first ':' is read; if it is not valid Base64,
                // FromBase64String throws FormatException.
                salt = Convert.FromBase64String(strHash.Split(':')[0]);
            }
            // 10,000 iterations of HMAC-SHA256 derive 32 bytes; changing the count, algorithm or
            // length would make every stored value stop matching.
            using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(strMm, salt, 10000, HashAlgorithmName.SHA256))
            {
                // The result is "salt:hash": 16 salt bytes give 24 Base64 characters and 32 hash
                // bytes give 44, so 69 characters in all.
                return Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(kdf.GetBytes(32));
            }
        }
    }

    public static class MySql
    {
        /// <summary>
        /// Returns a connection that is already open; the caller owns it and must dispose it.
        /// </summary>
        public static MySqlConnection Open()
        {
            MySqlConnection conn = new MySqlConnection(ZnPublicClass.StringMess);
            conn.Open();
            return conn;
        }

        /// <summary>
        /// 查询，表名取语句 from 后的表，主键可写入
        /// </summary>
        public static DataTable GetDataTable(string strSql)
        {
            // The table is named after the first word following "from", e.g. "select * from
            // ZnClTable order by LbId, px" gives ZnClTable; a statement without from gives an
            // unnamed table.
            DataTable dt = new DataTable(Regex.Match(strSql, @"\bfrom\s+(\w+)", RegexOptions.IgnoreCase).Groups[1].Value);
            using (MySqlConnection conn = Open())
            {
                // AddWithKey also reads the key schema, which is what fills dt.PrimaryKey for the
                // loop below; the connection closes as soon as Fill returns.
                new MySqlDataAdapter(strSql, conn) { MissingSchemaAction = MissingSchemaAction.AddWithKey }.Fill(dt);
            }
            // Key columns are made writable and auto-increment downward from -1, so rows added on
            // the client get -1, -2, … and never clash with the positive ids already stored.
            foreach (DataColumn c in dt.PrimaryKey)
            {
                c.ReadOnly = false;
                c.AutoIncrement = true;
                c.AutoIncrementStep = -1;
                c.AutoIncrementSeed = -1;
            }
            return dt;
        }

        public static DataTable GetDataTable(string strName, string strTable, string strSql)
        {
            // Puts "select " in front of strSql, so strSql must begin at the column list, e.g. "*
            // from ZnClArea".
            return GetDataTable("select " + strSql);
        }
    }

    public static class SkyConst
    {
        public const string SqlSyList = "select * from Sy_List order by BId";
        public const string SqlClArea = "select * from ZnClArea order by BId";
        public const string SqlClTable = "select * from ZnClTable order by LbId, px";
        public const string SqlClZdhb = "select * from ZnClZdhb";
        public const string SqlClFjf = "select * from ZnClFjf order by px";
    }

    public static class ZnMenuClass
    {
        public const string _zn = "ZnClgl";
        public const string _s38 = "MenuState";

        /// <summary>
        /// UI-thread handler: mails the full exception text with its stack trace, then shows the
        /// user only the message.
        /// </summary>
        public static void ApplicationThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ZnGeneral.MailBug(e.Exception.ToString());
            SkqMess.Message(e.Exception.Message);
        }

        public static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Unlike the UI-thread handler, this one only mails the report and shows nothing.
            ZnGeneral.MailBug(e.ExceptionObject.ToString());
        }
    }

    public static class ZnGeneral
    {
        public static string GetWeekZn(DateTime d)
        {
            // DayOfWeek counts Sunday as 0, matching the first character of the string; Wednesday
            // (3) gives 星期三.
            return "星期" + "日一二三四五六"[(int)d.DayOfWeek];
        }

        /// <summary>
        /// "a,b;c,d" 按列顺序填入表
        /// </summary>
        public static void StringToDataTable(object strValue, ref DataTable dt, bool blClear)
        {
            if (blClear)
            {
                dt.Clear();
            }
            // Each ';'-separated part becomes one row whose ','-separated fields fill the columns
            // in order: "a,b;c,d" adds (a,b) and (c,d). Empty parts such as a trailing ';' are
            // dropped. A part with more fields than columns makes Rows.Add throw
            // ArgumentException.
            foreach (string s in strValue.ToString().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                dt.Rows.Add(s.Split(','));
            }
        }

        /// <summary>
        /// 按当前操作员权限启用工具条项
        /// </summary>
        public static void QxToolStrip(ToolStrip ts)
        {
            DataTable dt = MySql.GetDataTable(string.Format("select qx from PM_XTCZY where mszdm = '{0}'", ZnPublicClass.StrCzy));
            // If no operator matches, the permission list is empty and every item except
            // separators is disabled.
            string[] qx = dt.Rows.Count > 0 ? dt.Rows[0]["qx"].ToString().Split(',') : new string[0];
            foreach (ToolStripItem item in ts.Items)
            {
                // An item is enabled only when its Text appears exactly in the list, e.g. qx
                // "顾客开单,营业查询" enables the items captioned 顾客开单 and 营业查询.
                item.Enabled = item is ToolStripSeparator || qx.Contains(item.Text);
            }
        }

        public static void QxContextMenuStrip(ContextMenuStrip cms)
        {
            QxToolStrip(cms);
        }

        public static void MailBug(string strMess)
        {
            // Only SmtpException is swallowed, so an unreachable mail server does not raise a
            // second error inside the exception handlers; other exceptions still propagate.
            try
            {
                using (SmtpClient smtp = new SmtpClient(Settings.Default.MailHost))
                {
                    // The report is sent from and to the same configured address.
                    smtp.Send(Settings.Default.MailTo, Settings.Default.MailTo, "ZnClgl 错误报告", strMess);
                }
            }
            catch (SmtpException)
            {
            }
        }

        /// <summary>
        /// 打印表格（列标题与各行），以打印预览代替打印机
        /// </summary>
        public static void MyPrint(MyC1FlexGrid grid, int iRows)
        {
            // iRow is shared by both handlers and carries the next row to print from one page to
            // the next.
            int iRow = 0;
            PrintDocument doc = new PrintDocument();
            doc.BeginPrint += (s, e) => iRow = 0; //预览后再打印从首行起
            doc.PrintPage += (s, e) =>
            {
                Font font = grid.Font;
                float y = e.MarginBounds.Top;
                // Only visible columns print: header captions first, then each row's cells joined
                // by two spaces.
                var cols = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).ToArray();
                e.Graphics.DrawString(string.Join("  ", cols.Select(c => c.HeaderText)), font, Brushes.Black, e.MarginBounds.Left, y);
                // At most iRows rows go on a page: with 25 rows and iRows 10, the pages hold 10,
                // 10 and 5 rows.
                for (int i = 0; i < iRows && iRow < grid.Rows.Count; i++, iRow++)
                {
                    y += font.GetHeight(e.Graphics) + 4;
                    e.Graphics.DrawString(string.Join("  ", cols.Select(c => grid.Rows[iRow].Cells[c.Index].FormattedValue)), font, Brushes.Black, e.MarginBounds.Left, y);
                }
                // While rows remain, another page is requested and PrintPage resumes from the
                // saved iRow.
                e.HasMorePages = iRow < grid.Rows.Count;
            };
            using (PrintPreviewDialog dlg = new PrintPreviewDialog { Document = doc, ClientSize = new Size(800, 600) })
            {
                dlg.ShowDialog();
            }
        }
    }

    public static class MyC1GridClass
    {
        public static void GetC1FlexGrid(MyC1FlexGrid grid, BindingSource bs, string strTable, string[] strHide)
        {
            // Columns exist only after binding, so hiding the names in strHide has to follow this
            // assignment.
            grid.DataSource = bs;
            foreach (string s in strHide)
            {
                grid.Columns[s].Visible = false;
            }
        }

        /// <summary>
        /// 字段值与首行不同的行以指定颜色显示
        /// </summary>
        public static void MyC1FlexGridRowColor(ref MyC1FlexGrid grid, string strCol, BindingSource bs, OwnerDrawCellEventArgs e, Color color)
        {
            // Row 0 is the reference and is never recolored, and rows at or past bs.Count are
            // skipped. Grid row n is read as item n of bs. Equals compares boxed values by value,
            // so with strCol "mc" and A02 in the first row, a row holding B01 gets the color.
            if (e.Row > 0 && e.Row < bs.Count && !Equals(((DataRowView)bs[e.Row])[strCol], ((DataRowView)bs[0])[strCol]))
            {
                e.Style.ForeColor = color;
            }
        }
    }
}

namespace ZnCommon.MyControl
{
    public class MyPanel : Panel
    {
    }

    public class MyC1FlexGrid : C1FlexGrid
    {
    }
}
