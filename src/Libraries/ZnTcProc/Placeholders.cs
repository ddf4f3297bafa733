// TEMPORARY: compile-only placeholders, replaced by real dialogs
using System.Data;
using System.Windows.Forms;
namespace ZnTcProc.D茶楼业务管理
{
    public class Frm顾客开单 : Form { public bool blAdd; public Frm顾客开单(DataRow a, string b, DataTable c, DataTable d) { } }
    public class Frm增加消费 : Form { public Frm增加消费(DataRow a, DataTable b, DataTable c, DataTable d) { } }
    public class Frm宾客结账 : Form { public Frm宾客结账(DataRow a, DataTable b, DataTable c, DataTable d, string e, string f, DataTable g) { } }
    public class Frm前台销售 : Form { public Frm前台销售(DataTable a, DataTable b, DataTable c, string d, DataTable e) { } }
    public class Frm预订管理 : Form { public Frm预订管理(DataTable a) { } }
}
namespace ZnTcProc.D营业查询 { public class Frm营业查询 : Form { } }
namespace ZnTcProc.D账务管理 { public class Frm财务管理 : Form { } }
namespace ZnTcProc.D系统设置 { public class Frm系统设置 : Form { } }
namespace ZnTcProc.D商品管理 { public class Frm商品管理 : Form { } }
namespace ZnTcProc.D会员管理 { public class Frm会员管理 : Form { } }
namespace ZnClgl.D业务处理
{
    public class Frm交班管理 : Form { }
}
