namespace ZnClgl
{
    using System.Windows.Forms;

    using DataConversion = ZnDatabaseConnection.ZnPub.DataConversion;
    using ZnDatabaseConnection;
    using ZnCommon.ZnClass;
    using C1.Win.C1FlexGrid;
    using DevComponents.DotNetBar;

    /// <summary> 菜单主页面
    /// ZnClgl.FrmClMain
    /// </summary>
    public partial class FrmClMain : Form
    {
    }
}
