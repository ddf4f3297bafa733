/*
 * Starts the program. It registers handlers for unhandled exceptions and writes a startup flag to
 * an INI file. Only when the database connection check succeeds does it ensure a picture folder
 * exists, show the login dialog and, on OK, run the main form for "ZnClgl.FrmClMain". A failed
 * check or a cancelled login ends in SkqSystem.SysExit. An exception that reaches Main's catch is
 * formatted into a text report, mailed through ZnGeneral.MailBug, and is followed by the same
 * exit.
 */
namespace ZnClgl
{
    using System;
    using System.Windows.Forms;
    using System.IO;
    using System.Threading;
    using System.Text;

    using DataConversion = ZnDatabaseConnection.ZnPub.DataConversion;
    using DataPublic = ZnDatabaseConnection.ZnPub.DataPublic;
    using SkqExtensions;
    using ZnCommon.ZnClass;

    /// <summary>
    /// 菜单主程序入口，配料子模块
    /// ZnClgl
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        private static void Main()
        {
            try
            {
                // 设置程序集字符串
                ZnPublicClass.SetStringMess("STRING_MESS");

                // 设置未捕获异常的处理方式
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

                // 添加应用程序线程异常事件处理程序
                Application.ThreadException += new ThreadExceptionEventHandler(ZnMenuClass.ApplicationThreadException);

                // 添加当前域未捕获异常事件处理程序
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(ZnMenuClass.CurrentDomainUnhandledException);
                
                Application.EnableVisualStyles();
                // These two calls must come before any form is created, since
                // SetCompatibleTextRenderingDefault throws once a window exists.
                Application.SetCompatibleTextRenderingDefault(false);

                //菜单启动状态
                DataPublic._znrw.IniWriteN(ZnMenuClass._zn, ZnMenuClass._s38, "1");

                ZnDatabaseConnection.RunSqlCommon server = new ZnDatabaseConnection.RunSqlCommon();
                // Everything after this, including login, depends on a working database
                // connection.
                if (server.IsDataConnection())
                {
                    DataPublic._znrw.IniWriteN(ZnMenuClass._zn, "IsDataConnection", "True");

                    // StartupPath has no trailing separator, so the backslash is added here.
                    string BaseDirectory = Application.StartupPath + "\\picture";
                    if (!Directory.Exists(BaseDirectory))
                    {
                        Directory.CreateDirectory(BaseDirectory);
                    }

                    ZnTcProc.MyForm.FrmLogin frmlogin = new ZnTcProc.MyForm.FrmLogin();
                    if (frmlogin.ShowDialog() == DialogResult.OK)
                    {
                        // ShowDialog does not dispose the dialog, so it is released before the
                        // main form's message loop starts.
                        frmlogin.Dispose();
                        // Application.Run blocks until the main form closes.
                        Application.Run(new ZnTcProc.MyForm.FrmMain("ZnClgl.FrmClMain"));
                        return;
                    }
                    else
                    {
                        //退出按钮;
                        SkqSystem.SysExit();
                    }
                }
                else
                {
                    //退出按钮;
                    SkqSystem.SysExit();
                }
            }
            catch (Exception ex)
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.AppendLine("时间：" + DataConversion.GetDateTimeToString(DateTime.Now, 19));
                stringBuilder.AppendLine("类型：ZnClgl.ExceptionClass");
                stringBuilder.AppendLine("消息：{0}");
                stringBuilder.AppendLine("来源：{1}");
                stringBuilder.AppendLine("路径：{2}");
                // The placeholders receive, in order, the exception type name, its message and its
                // stack trace.
                string logMessage = string.Format(stringBuilder.ToString(), ex.GetType().Name, ex.Message, ex.StackTrace);

                ZnGeneral.MailBug(logMessage);

                //退出按钮;
                SkqSystem.SysExit();
            }
        }
    }
}
