/*
 * Data access over MySqlConnector: each method opens its own connection through MySql.Open and
 * disposes it when the statement ends. RunDataAdd and RunDataEdit build INSERT and UPDATE text
 * from a DataRow's table name and columns. Each value is bound as a parameter named @p plus its
 * column ordinal, and both methods rely on the table's first primary key column. DataConversion
 * turns loosely typed values into decimal, int, bool and DateTime with fallbacks instead of parse
 * errors. DataPublic holds one shared writer for a key=value ini file in the program directory.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using MySqlConnector;
using SkqExtensions;
using ZnCommon.ZnClass;

namespace ZnDatabaseConnection
{
    /// <summary>
    /// 数据库操作：连接检查、执行语句、按 DataRow 增改删
    /// </summary>
    public class RunSqlCommon
    {
        public bool IsDataConnection()
        {
            // Success means only that a connection could be opened; it is closed again right away.
            // Only MySqlException is caught and shown; other exceptions reach the caller.
            try
            {
                using (MySqlConnection conn = MySql.Open())
                {
                    return true;
                }
            }
            catch (MySqlException ex)
            {
                SkqMess.Message("数据库连接失败：" + ex.Message);
                return false;
            }
        }

        public int ExecuteNonQuery(string strSql)
        {
            using (MySqlConnection conn = MySql.Open())
            {
                return new MySqlCommand(strSql, conn).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 新增行，自增主键写回行中并返回
        /// </summary>
        public int RunDataAdd(DataRow dr)
        {
            DataColumn key = dr.Table.PrimaryKey[0];
            // The key column and null-valued columns are left out, so the database supplies the id
            // and any column defaults.
            DataColumn[] cols = dr.Table.Columns.Cast<DataColumn>().Where(c => c != key && dr[c] != DBNull.Value).ToArray();
            // Example: columns Id(0), mc(1), je(2) with je null give insert into T (mc) values
            // (@p1).
            int id = Command(dr, cols, string.Format("insert into {0} ({1}) values ({2})", dr.Table.TableName,
                string.Join(",", cols.Select(c => c.ColumnName)), string.Join(",", cols.Select(c => "@p" + c.Ordinal))));
            // The generated id is written into the row, so callers can use it as the row's key
            // afterwards.
            dr[key] = id;
            return id;
        }

        public void RunDataEdit(DataRow dr)
        {
            DataColumn key = dr.Table.PrimaryKey[0];
            DataColumn[] cols = dr.Table.Columns.Cast<DataColumn>().ToArray();
            // Every column is bound, the key included, and the key appears only in the WHERE: for
            // Id(0), mc(1), je(2) the text is update T set mc = @p1,je = @p2 where Id = @p0.
            Command(dr, cols, string.Format("update {0} set {1} where {2} = @p{3}", dr.Table.TableName,
                string.Join(",", cols.Where(c => c != key).Select(c => c.ColumnName + " = @p" + c.Ordinal)), key.ColumnName, key.Ordinal));
        }

        public int RunDataDel(string strTable, string strWhere)
        {
            // strWhere goes into the SQL as raw text, so it must already be a complete condition.
            return ExecuteNonQuery(string.Format("delete from {0} where {1}", strTable, strWhere));
        }

        private static int Command(DataRow dr, DataColumn[] cols, string strSql)
        {
            using (MySqlConnection conn = MySql.Open())
            {
                MySqlCommand cmd = new MySqlCommand(strSql, conn);
                foreach (DataColumn c in cols)
                {
                    cmd.Parameters.AddWithValue("@p" + c.Ordinal, dr[c]);
                }
                cmd.ExecuteNonQuery();
                // LastInsertedId is the id generated by this command's INSERT; the cast narrows it
                // from 64 to 32 bits.
                return (int)cmd.LastInsertedId;
            }
        }
    }
}

namespace ZnDatabaseConnection.ZnPub
{
    public static class DataConversion
    {
        public static decimal GetValueDecimal(object o)
        {
            decimal d;
            // null and DBNull both convert to an empty string, which does not parse, so they and
            // any non-numeric text give 0.
            return decimal.TryParse(Convert.ToString(o), out d) ? d : 0;
        }

        public static int GetValueInt(object o)
        {
            // The cast truncates toward zero: "3.7" gives 3 and "-3.7" gives -3; a value outside
            // the int range throws OverflowException.
            return (int)GetValueDecimal(o);
        }

        public static bool GetValueBool(object o)
        {
            bool b;
            // Accepts "true" or "false" in any letter case; anything else is true only when its
            // truncated number is non-zero, so "0.5" is false and "2" is true.
            return bool.TryParse(Convert.ToString(o), out b) ? b : GetValueInt(o) != 0;
        }

        public static DateTime GetValueDateTime(object o)
        {
            DateTime d;
            // A value that already is a DateTime is returned as is; unparsable text gives
            // DateTime.MinValue.
            return o is DateTime ? (DateTime)o : DateTime.TryParse(Convert.ToString(o), out d) ? d : DateTime.MinValue;
        }

        /// <summary>
        /// 按 yyyy-MM-dd HH:mm:ss 取前 iLen 位（10 为日期，19 为日期时间）
        /// </summary>
        public static string GetDateTimeToString(DateTime d, int iLen)
        {
            // The formatted text is 19 characters long, so an iLen above 19 or below 0 throws
            // ArgumentOutOfRangeException.
            return d.ToString("yyyy-MM-dd HH:mm:ss").Substring(0, iLen);
        }
    }

    public static class DataPublic
    {
        /// <summary>
        /// One instance is shared by all callers; each write reads and rewrites the whole file.
        /// </summary>
        public static readonly ZnIni _znrw = new ZnIni();

        /// <summary>
        /// 程序目录下的 ini 文件
        /// </summary>
        public class ZnIni
        {
            private readonly string _file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZnClgl.ini");

            public void IniWriteN(string strSection, string strKey, string strValue)
            {
                var lines = File.Exists(_file) ? File.ReadAllLines(_file).ToList() : new System.Collections.Generic.List<string>();
                // The section header must match a whole line exactly, with no surrounding spaces.
                int iSection = lines.IndexOf("[" + strSection + "]");
                if (iSection < 0)
                {
                    lines.Add("[" + strSection + "]");
                    iSection = lines.Count - 1;
                }
                int i = iSection + 1;
                // Scans only within this section, stopping at the next line that starts with '['
                // or at the key's own line.
                while (i < lines.Count && !lines[i].StartsWith("[") && !lines[i].StartsWith(strKey + "="))
                {
                    i++;
                }
                if (i < lines.Count && lines[i].StartsWith(strKey + "="))
                {
                    // An existing key is replaced in place and keeps its position.
                    lines[i] = strKey + "=" + strValue;
                }
                else
                {
                    // A missing key is inserted at the end of its section, just before the next
                    // header or at the end of the file.
                    lines.Insert(i, strKey + "=" + strValue);
                }
                File.WriteAllLines(_file, lines);
            }
        }
    }
}
