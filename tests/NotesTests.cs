/*
 * xUnit tests for the notes text box and the web-app menu item of the hosted main form. Each test
 * calls Start for a freshly reset database and login, then drives buttons through the TestApp
 * reflection helpers.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZnClgl;
using ZnTcProc.MyForm;
using static TestApp;

public class NotesTests
{

    [Fact]
    public void 备忘录插入时间_清空_保存后重新载入仍在()
    {
        FrmClMain main = Start();
        TextBox notes = Get<TextBox>(main, "textBox2");
        Assert.Equal("欢迎光临", notes.Text);
        // buttonItem3 is expected to empty the box, and buttonItem1 to insert a line starting with
        // today's date.
        Click(main, "buttonItem3");
        Assert.Equal("", notes.Text);
        Click(main, "buttonItem1");
        Assert.StartsWith("当前时间：" + DateTime.Now.ToString("yyyy-MM-dd"), notes.Text);
        notes.Text = "明早进货";
        Click(main, "buttonItem4");
        // A second FrmMain built after buttonItem4 must show the saved text, so the value outlives
        // the first form instance.
        using (var again = new FrmMain("ZnClgl.FrmClMain"))
        {
            again.Show();
            Assert.Equal("明早进货", Get<TextBox>(again.Controls[0], "textBox2").Text);
        }
    }

    [Fact]
    public void 网络应用打开设置中的地址()
    {
        FrmClMain main = Start();
        string dir = Path.Combine(Path.GetTempPath(), "zncl-open");
        string open = Path.Combine(dir, "open.sh");
        Directory.CreateDirectory(dir);
        // Deleting the marker first stops a file left from an earlier run from passing the test.
        File.Delete(open + ".done");
        // The script only touches the marker file, so the marker appearing proves buttonItem2
        // launched the path held in WebApp.
        File.WriteAllText(open, "#!/bin/sh\ntouch " + open + ".done\n");
        Process.Start("chmod", "+x " + open).WaitForExit();
        var settings = (ApplicationSettingsBase)typeof(FrmClMain).Assembly.GetType("ZnClgl.Properties.Settings").GetProperty("Default").GetValue(null);
        Assert.Equal("http://localhost:8080/app/", settings["WebApp"]);
        settings["WebApp"] = open;
        Click(main, "buttonItem2");
        // Reload refreshes the settings from persistent storage, dropping the in-memory WebApp
        // override.
        settings.Reload();
        // Polls up to 50 times at 100 ms, about five seconds, because the launched process runs
        // asynchronously.
        for (int i = 0; i < 50 && !File.Exists(open + ".done"); i++)
        {
            Thread.Sleep(100);
        }
        Assert.True(File.Exists(open + ".done"));
    }
}
