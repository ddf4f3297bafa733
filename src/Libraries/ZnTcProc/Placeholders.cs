// TEMPORARY: compile-only placeholders, replaced by real dialogs
using System.Data;
using System.Windows.Forms;
namespace ZnTcProc.D茶楼业务管理
{
    public class Frm顾客开单 : Form { public bool blAdd; public Frm顾客开单(DataRow a, string b, DataTable c, DataTable d) { } }
    public class Frm增加消费 : Form { public Frm增加消费(DataRow a, DataTable b, DataTable c, DataTable d) { } }
    public class Frm宾客结账 : Form { public Frm宾客结账(DataRow a, DataTable b, DataTable c, DataTable d, string e, string f, DataTable g) { } }
    public class Frm前台销售 : Form { public Frm前台销售(DataTable a, DataTable b, DataTable c, string d, DataTable e) { } }
    public class Frm合并账单 : Form { public Frm合并账单(ListViewItem a, DataTable b, DataTable c) { } }
    public class Frm更换餐台 : Form { public Frm更换餐台(DataRow a) { } }
}
namespace ZnClgl.D业务处理
{
    public class Frm餐台状态 : Form { public Frm餐台状态(DataTable a, ListViewItem b, DataTable c, DataTable d) { } }
}
