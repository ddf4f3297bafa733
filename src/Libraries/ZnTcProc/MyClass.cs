/*
 * Small data helpers: ClClass saves one setting into the BId = 0 row of a settings table,
 * inserting or updating it, and SpClass loads product rows, either all of them or only those with
 * qtxs = 1.
 */
using System.Data;
using System.Linq;
using ZnCommon.ZnClass;
using ZnDatabaseConnection;

namespace ZnTcProc.MyClass
{
    public static class ClClass
    {
        /// <summary>
        /// 保存到设置表 BId = 0 的行：Sbmc 为值，EJXH 为键名（\w{2} 为当前操作员代码）
        /// </summary>
        public static void SaveSyList(DataTable dt, string strKey, string strValue, bool blSave)
        {
            // Only the first BId = 0 row is used; when there is none, an empty row is appended in
            // Added state.
            DataRow dr = dt.Select("BId = 0").FirstOrDefault() ?? dt.Rows.Add();
            dr["BId"] = 0;
            // string.Replace is literal, not a regex: the text \w{2} is replaced by the operator
            // code.
            dr["EJXH"] = strKey.Replace(@"\w{2}", ZnPublicClass.StrCzy);
            dr["Sbmc"] = strValue;
            if (blSave)
            {
                if (dr.RowState == DataRowState.Added)
                {
                    new RunSqlCommon().RunDataAdd(dr);
                }
                else
                {
                    new RunSqlCommon().RunDataEdit(dr);
                }
                // After the write the row reads Unchanged, so the next call updates instead of
                // inserting again; without blSave the change stays in memory only.
                dr.AcceptChanges();
            }
        }
    }
}

namespace ZnTcProc.D商品管理
{
    public static class SpClass
    {
        /// <summary>
        /// 前台显示的商品
        /// </summary>
        public static DataTable GetJcYpxxbQtXs()
        {
            return MySql.GetDataTable("select * from Jc_Ypxxb where qtxs = 1 order by LsId");
        }

        public static DataTable GetJcYpxxbALL()
        {
            return MySql.GetDataTable("select * from Jc_Ypxxb order by LsId");
        }
    }
}
