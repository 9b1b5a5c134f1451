/*
 * Sends a string as a UTF-8, form-encoded POST body and returns the response body as text. Any
 * exception is turned into a returned error string instead of being thrown, so callers must check
 * for the error_code prefix to tell a failure from real data.
 */
using System;
using System.Text;
using System.Net;
using System.IO;

namespace CampusGiveLessonsCommon
{
    public class HttpAccessHelper
    {

        /// <summary>  
        /// 根据传入的url和待提交的数据，以POST方式提交数据给对方服务器，并返回响应的字符串结果  
        /// </summary>  
        /// <param name="url">HTTP地址</param>  
        /// <param name="Data">POST数据</param>  
        public static string SendPostHttpRequest(string url, string Data)
        {
            string sRet = "";
            try
            {
                //创建一个HTTP请求  
                WebRequest request = WebRequest.Create(url);
                //Post请求方式  
                request.Method = "POST";
                //内容类型  
                request.ContentType = "application/x-www-form-urlencoded";
                // 写数据  
                byte[] buffer = Encoding.UTF8.GetBytes(Data);
                // ContentLength must be the byte count, not the character count; for example, one
                // Chinese character is three UTF-8 bytes.
                request.ContentLength = buffer.Length;
                // The request stream is disposed before GetResponse, because the body must be
                // complete before the response is requested.
                using (Stream stm = request.GetRequestStream())
                {
                    stm.Write(buffer, 0, buffer.Length);
                }
                    

                // 发送POST数据请求服务器  
                //获取返回结果  
                using (WebResponse wr = request.GetResponse())
                {
                    if (wr != null)
                    {
   
                        using (Stream myResponseStream = wr.GetResponseStream())
                        {
                            // The body is decoded as UTF-8 whatever charset the server declares.
                            using (StreamReader myStreamReader = new StreamReader(myResponseStream, Encoding.UTF8))
                            {
                                sRet = myStreamReader.ReadToEnd();
                            }
                                           
                        }
                    }
                }
                
            }
            catch (Exception e)
            {
                // Every failure, including DNS errors and HTTP error statuses raised as
                // WebException, gets the same timeout text plus the exception message.
                return "error_code：访问服务超时；" + e.Message;
            }
            return sRet;
        }
    }

}
