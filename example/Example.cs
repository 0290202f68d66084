using System;
using System.IO;
using System.Net;
using System.Text;

/// <summary>
/// 示例：取回网页，判断是否为乱码
/// </summary>
public class Example
{
    public static void Main(string[] args)
    {
        HttpHelper.HttpParInfo par = new HttpHelper.HttpParInfo();
        par.Url = args[0];
        par.Encoding = Encoding.GetEncoding(args.Length > 1 ? args[1] : "utf-8");
        par.TimeOut = 20000;

        RequestState state = new RequestState();
        state.request = (HttpWebRequest)WebRequest.Create(par.Url);
        state.request.Timeout = par.TimeOut;
        IAsyncResult result = state.request.BeginGetResponse(null, state);
        state.response = (HttpWebResponse)state.request.EndGetResponse(result);
        state.streamResponse = state.response.GetResponseStream();
        MemoryStream page = new MemoryStream();
        int read;
        while ((read = state.streamResponse.Read(state.BufferRead, 0, state.BufferRead.Length)) > 0)
        {
            page.Write(state.BufferRead, 0, read);
        }
        state.response.Close();
        string strPage = par.Encoding.GetString(page.ToArray());
        Console.WriteLine(new HttpHelper().IsLuan(strPage) ? "乱码" : "正常");
    }
}
