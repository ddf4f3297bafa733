/*
 * Thin static helpers for the WinForms screens: message boxes titled 提示, application exit, and
 * extension methods that pass conversions to DataConversion, so callers can write
 * txt.Text.GetValueDecimal().
 */
using System;
using System.Windows.Forms;
using ZnDatabaseConnection.ZnPub;

namespace SkqExtensions
{
    public static class SkqMess
    {
        public static void Message(string strMess)
        {
            MessageBox.Show(strMess, "提示");
        }

        public static bool MessageOKCancel(string strMess)
        {
            // Returns true only when the user presses OK; Cancel or closing the box gives false.
            return MessageBox.Show(strMess, "提示", MessageBoxButtons.OKCancel) == DialogResult.OK;
        }
    }

    public static class SkqSystem
    {
        public static void SysExit()
        {
            Application.Exit();
        }
    }

    public static class SkqExtension
    {
        public static decimal GetValueDecimal(this object o)
        {
            return DataConversion.GetValueDecimal(o);
        }

        public static int GetValueInt(this object o)
        {
            return DataConversion.GetValueInt(o);
        }

        public static decimal Round(this decimal d, int iDecimals)
        {
            // Math.Round on decimal rounds halves to even: 2.345m.Round(2) gives 2.34, while
            // 2.355m.Round(2) gives 2.36.
            return Math.Round(d, iDecimals);
        }

        public static string GetDateTimeToString(this DateTime d, int iLen)
        {
            return DataConversion.GetDateTimeToString(d, iLen);
        }
    }
}
