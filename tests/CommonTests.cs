/*
 * Runs xUnit facts on the Common and HttpAccessHelper helpers: request-text escaping, the round
 * trip through the local echo listener, the error text on an unreachable port, column joining, and
 * app-setting updates. The HTTP fact uses port 18081, so it does not clash with the example's
 * 18080. The settings fact overwrites the test host's own config file before reading it.
 */
using System.Configuration;
using System.Data;
using System.IO;
using Xunit;

namespace CampusGiveLessonsCommon
{
    public class CommonTests
    {
        [Fact]
        public void AccessMsgBuildsRequestText()
        {
            Assert.Equal("{\"param1\":\"1001\",\"param2\":\"2026\",\"param3\":\"x\"}", Common.AccessMsg("1001", "2026", "x"));
            // Quotes, backslashes and newlines must come out as \", \\ and \n.
            Assert.Equal("{\"param1\":\"a\\\"b\",\"param2\":\"c\\\\\",\"param3\":\"d\\ne\"}", Common.AccessMsg("a\"b", "c\\", "d\ne"));
        }

        [Fact]
        public void SendPostHttpRequestReturnsReplyOrError()
        {
            // The stub echoes the body, so the reply must equal the sent message exactly, Chinese
            // text included. The using block disposes the listener afterwards.
            using (GetDataStub.Start("http://127.0.0.1:18081/"))
            {
                Common.AccessApiUrl = "http://127.0.0.1:18081/GetData.ashx";
                string msg = Common.AccessMsg("1001", "2026", "课程");
                Assert.Equal(msg, HttpAccessHelper.SendPostHttpRequest(Common.AccessApiUrl, msg));
            }
            // Nothing listens on port 1, so the helper is expected to return text starting with
            // the timeout error instead of throwing.
            Assert.StartsWith("error_code：访问服务超时；", HttpAccessHelper.SendPostHttpRequest("http://127.0.0.1:1/GetData.ashx", "x"));
        }

        [Fact]
        public void DataTableColumnToStringSkipsEmptyAndRepeats()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("name");
            foreach (string name in new[] { "数学", "", "语文", "数学" })
            {
                dt.Rows.Add(name);
            }
            // The empty row is dropped, and the second 数学 is not repeated.
            Assert.Equal("数学|语文", Common.DataTableColumnToString(dt, "name", "|"));
        }

        [Fact]
        public void UpdateAppSettingChangesOnlyExistingKey()
        {
            string path = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath;
            // Term starts at 2025 whatever the file held before.
            File.WriteAllText(path, "<configuration><appSettings><add key=\"Term\" value=\"2025\" /></appSettings></configuration>");
            Assert.Equal("2025", ConfigurationManager.AppSettings["Term"]);
            Common.UpdateAppSetting("Term", "2026");
            // A key that is not in appSettings is expected to be ignored, not added.
            Common.UpdateAppSetting("Missing", "1");
            Assert.Equal("2026", ConfigurationManager.AppSettings["Term"]);
            // This checks the file on disk as well as the value read back in memory.
            Assert.Contains("value=\"2026\"", File.ReadAllText(path));
            Assert.DoesNotContain("Missing", File.ReadAllText(path));
        }
    }
}
