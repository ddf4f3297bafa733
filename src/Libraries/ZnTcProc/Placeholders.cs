// TEMPORARY: compile-only placeholders, replaced by real dialogs
using System.Data;
using System.Windows.Forms;
namespace ZnTcProc.D茶楼业务管理
{
    public class Frm预订管理 : Form { public Frm预订管理(DataTable a) { } }
    public class Frm合并账单 : Form { public Frm合并账单(ListViewItem a, DataTable b, DataTable c) { } }
    public class Frm更换餐台 : Form { public Frm更换餐台(DataRow a) { } }
}
namespace ZnTcProc.D营业查询 { public class Frm营业查询 : Form { } }
namespace ZnTcProc.D账务管理 { public class Frm财务管理 : Form { } }
namespace ZnTcProc.D系统设置 { public class Frm系统设置 : Form { } }
namespace ZnTcProc.D商品管理 { public class Frm商品管理 : Form { } }
namespace ZnTcProc.D会员管理 { public class Frm会员管理 : Form { } }
namespace ZnClgl.D业务处理
{
    public class Frm交班管理 : Form { }
    public class Frm餐台状态 : Form { public Frm餐台状态(DataTable a, ListViewItem b, DataTable c, DataTable d) { } }
}
