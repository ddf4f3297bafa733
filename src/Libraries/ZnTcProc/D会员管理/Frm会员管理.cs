/*
 * Member editor: every ZnHyxx row, ordered by Id, in the generic add, delete and save grid.
 */
using ZnCommon.MyForm;

namespace ZnTcProc.D会员管理
{
    public class Frm会员管理 : FrmGridEdit
    {
        public Frm会员管理() : base("会员管理", null, "select * from ZnHyxx order by Id")
        {
        }
    }
}
