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
    }
}
