/*
 * Runs a console demo of the shared helpers: it posts a message built from the first three
 * arguments to a local echo listener and prints the reply. It then joins a sample name column and
 * prints the Term setting before and after replacing it with args[1].
 */
using System;
using System.Configuration;
using System.Data;

namespace CampusGiveLessonsCommon
{
    class Program
    {
        static void Main(string[] args)
        {
            //启动 GetData.ashx 替身，并把访问API指向它
            GetDataStub.Start("http://127.0.0.1:18080/");
            // The URL must use the host and port of the prefix started above.
            Common.AccessApiUrl = "http://127.0.0.1:18080/GetData.ashx";
            // Fewer than three arguments throws IndexOutOfRangeException here.
            Console.WriteLine(HttpAccessHelper.SendPostHttpRequest(Common.AccessApiUrl, Common.AccessMsg(args[0], args[1], args[2])));

            DataTable dt = new DataTable();
            dt.Columns.Add("name");
            // The sample has one empty name and one repeated name. With the same data, the test
            // expects "数学|语文" for "|", so this prints "数学,语文".
            foreach (string name in new[] { "数学", "", "语文", "数学" })
            {
                dt.Rows.Add(name);
            }
            Console.WriteLine(Common.DataTableColumnToString(dt, "name", ","));

            Console.WriteLine("Term: " + ConfigurationManager.AppSettings["Term"]);
            Common.UpdateAppSetting("Term", args[1]);
            // This second read shows whether the new value is visible in the same process.
            Console.WriteLine("Term: " + ConfigurationManager.AppSettings["Term"]);
        }
    }
}
