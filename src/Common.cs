/*
 * Static helpers that build a three-field JSON string, join the distinct non-empty values of one
 * DataTable column, and overwrite an existing appSettings entry in the running executable's config
 * file; the methods share no state and can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;

namespace CampusGiveLessonsCommon
{
    //*********************************
    //功能：公用函数
    //*********************************
    public static class Common
    {
        //访问API
        public static string AccessApiUrl = "http://onlinecoursesys.example/GetData.ashx";

        /// <summary>
        /// 给请求方法的参数赋值并返回一个json字符串
        /// </summary>
        /// <param name="param1">参数1</param>
        /// <param name="param2">参数2</param>
        /// <param name="param3">参数3</param>
        /// <returns></returns>
        public static string AccessMsg(string param1, string param2, string param3)
        {
            string jsonstr = "{";
            // Each value is escaped so that quotes and backslashes cannot break the JSON text; for
            // example, param1 a"b becomes "param1":"a\"b".
            jsonstr += "\"param1\":\"" + HttpUtility.JavaScriptStringEncode(param1) + "\"";
            jsonstr += ",\"param2\":\"" + HttpUtility.JavaScriptStringEncode(param2) + "\"";
            jsonstr += ",\"param3\":\"" + HttpUtility.JavaScriptStringEncode(param3) + "\"";
            jsonstr += "}";

            return jsonstr;
        }

        /// <summary>
        /// 提取Datatable里的某一列，并以某分隔符组合成字符串
        /// </summary>
        /// <param name="dtmsg">datatable对象</param>
        /// <param name="columnname">字段名</param>
        /// <param name="splitchar">分割符</param>
        /// <returns></returns>
        public static string DataTableColumnToString(DataTable dtmsg, string columnname, string splitchar)
        {
            List<string> strlist = new List<string>();
            for (int i = 0; i < dtmsg.Rows.Count; i++)
            {
                // Empty values, including DBNull, which converts to an empty string, are skipped.
                if (dtmsg.Rows[i][columnname].ToString().Length > 0)
                {

                    string strvalue = dtmsg.Rows[i][columnname].ToString();
                    // Each value is kept only once, in first-seen order; for example, rows "a",
                    // "", "a", "b" with "," give "a,b".
                    if (!strlist.Contains(strvalue))
                    {
                        strlist.Add(strvalue);
                    }

                }
            }
            // A table with no rows, or with only empty values, yields an empty string.
            return string.Join(splitchar, strlist.ToArray());
        }

        /// <summary>
        /// 根据key，修改某节点下面的value值
        /// </summary>
        /// <param name="key">节点名</param>
        /// <param name="newValue">新的值</param>
        public static void UpdateAppSetting(string key, string newValue)
        {
            // This opens the config file of the current executable at machine level, not a
            // per-user config.
            System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            //读取  
            KeyValueConfigurationCollection settings = config.AppSettings.Settings;
            // A key that is not already present is silently ignored rather than added.
            if (settings[key] != null)
            {
                //赋新值  
                settings[key].Value = newValue;
                //保存配置文件  
                config.Save(ConfigurationSaveMode.Modified);

                // Refreshing the section drops the cached copy, so later AppSettings reads see the
                // saved value.
                ConfigurationManager.RefreshSection(config.AppSettings.SectionInformation.Name);
            }
        }
    }
}
