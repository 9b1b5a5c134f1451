// 替身：课程系统的 GetData.ashx 在此无法获得。
// 本类只在调用方给出的回环地址上监听，把每个POST收到的内容按UTF-8原样返回。
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace CampusGiveLessonsCommon
{
    public static class GetDataStub
    {
        /// <summary>
        /// 在给定的前缀上启动监听，原样返回POST数据
        /// </summary>
        /// <param name="prefix">监听前缀，如 http://127.0.0.1:18080/</param>
        public static HttpListener Start(string prefix)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context = listener.GetContext();
                    string body;
                    using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        body = reader.ReadToEnd();
                    }
                    byte[] buffer = Encoding.UTF8.GetBytes(body);
                    context.Response.ContentLength64 = buffer.Length;
                    context.Response.OutputStream.Write(buffer, 0, buffer.Length);
                    context.Response.Close();
                }
            });
            return listener;
        }
    }
}
