/*
 * Product editor: every Jc_Ypxxb row, ordered by LsId, in the generic add, delete and save grid.
 */
using ZnCommon.MyForm;

namespace ZnTcProc.D商品管理
{
    public class Frm商品管理 : FrmGridEdit
    {
        public Frm商品管理() : base("商品管理", null, "select * from Jc_Ypxxb order by LsId")
        {
        }
    }
}
