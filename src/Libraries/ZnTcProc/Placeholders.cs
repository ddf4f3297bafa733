// TEMPORARY: compile-only placeholders, replaced by real dialogs
using System.Data;
using System.Windows.Forms;
namespace ZnTcProc.D茶楼业务管理
{
    public class Frm合并账单 : Form { public Frm合并账单(ListViewItem a, DataTable b, DataTable c) { } }
    public class Frm更换餐台 : Form { public Frm更换餐台(DataRow a) { } }
}
namespace ZnClgl.D业务处理
{
    public class Frm餐台状态 : Form { public Frm餐台状态(DataTable a, ListViewItem b, DataTable c, DataTable d) { } }
}
