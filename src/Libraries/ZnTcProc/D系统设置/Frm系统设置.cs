/*
 * Settings window over four tables: areas, rooms, charge types and operators, in that query order.
 * Save first turns each new or changed operator password into its salted hash, then runs the base
 * save.
 */
using System.Data;
using ZnCommon.MyForm;
using ZnCommon.ZnClass;

namespace ZnTcProc.D系统设置
{
    /// <summary>
    /// 系统设置：区域、房间、计费类型与操作员（qx 为权限）
    /// </summary>
    public class Frm系统设置 : FrmGridEdit
    {
        public Frm系统设置() : base("系统设置", new[] { "区域", "房间", "计费类型", "操作员" }, SkyConst.SqlClArea, SkyConst.SqlClTable, SkyConst.SqlClFjf, "select * from PM_XTCZY order by px")
        {
        }

        protected override void Save()
        {
            foreach (DataRow dr in dts[3].Select("", "", DataViewRowState.Added | DataViewRowState.ModifiedCurrent))
            {
                // Comparing against the original version leaves unchanged passwords alone, so a
                // stored hash is never hashed a second time.
                if (dr.RowState == DataRowState.Added || !Equals(dr["mm"], dr["mm", DataRowVersion.Original])) //密码只存散列
                {
                    dr["mm"] = ZnPublicClass.HashMm(dr["mm"].ToString(), null);
                }
            }
            base.Save();
        }
    }
}
