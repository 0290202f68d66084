/*
 * HttpHelper carries request settings in a plain struct and holds two text checks on fetched page
 * content. GetEncoding takes the first charset= token in the page and maps gb2312 and utf-8
 * spellings to one form. IsLuan samples two-character runs that begin in the U+0080 to U+00FF
 * range and flags the text as garbled once enough such characters are seen. RequestState bundles
 * the request, response, response stream, a 1024-byte read buffer and a StringBuilder for data, so
 * one object can be handed through asynchronous calls.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;
using alreren.Common.Http;
using System.Windows.Forms;

public partial class HttpHelper
{
    #region 结构体
    /// <summary>
    /// 联网参数结构体
    /// </summary>
    public struct HttpParInfo
    {
        /// <summary>
        /// 内容类型默认为：application/x-www-form-urlencoded;charset=utf-8
        /// </summary>
        public string ContentType;
        /// <summary>
        /// 可接受的内容类型
        /// </summary>
        public string Accept;
        /// <summary>
        /// 客户端自定义
        /// </summary>
        public string UserAgent;
        /// <summary>
        /// 编码默认UTF-8
        /// </summary>
        public Encoding Encoding;
        /// <summary>
        /// 超时时间默认20000(毫秒)
        /// </summary>
        public int TimeOut;
        /// <summary>
        /// Referer
        /// </summary>
        public string Referer;
        /// <summary>
        /// 是否是ajax
        /// </summary>
        public bool IsAjax;
        /// <summary>
        /// 是否保持连接默认false
        /// </summary>
        public bool KeepAlive;
        public bool Expect100Continue;
        /// <summary>
        /// 请求的URL地址
        /// </summary>
        public string Url;
        /// <summary>
        /// cookie容器
        /// </summary>
        public CookieContainer Cc;
        /// <summary>
        /// 访问的POST数据
        /// </summary>
        public string PostData;
        /// <summary>
        /// 是Post请求还是Get请求
        /// </summary>
        public bool IsPost;
        /// <summary>
        /// 是否自动跳转可以获取跳转后的页面内容 默认true
        /// </summary>
        public bool AllowAutoRedirect;
        /// <summary>
        /// 代理信息。请看ProxyHelper类内容
        /// </summary>
        public ProxyHelper ProxyInfo;
        /// <summary>
        /// 是否保存Http访问日志(默认否)
        /// </summary>
        public bool IsRecordHttpExLog;
    }
    #endregion


    /// <summary>
    /// 获取网站编码
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
     private  string GetEncoding(string strPage,int a)
    {
        string Charset = "";
        // The group takes only letters, digits, hyphens and underscores, so the match ends at the
        // first space, quote or semicolon after charset=.
        Regex reg = new Regex(@"(?i)\bcharset=(?<charset>[-a-zA-Z_0-9]+)", RegexOptions.IgnoreCase | RegexOptions.Multiline);
        MatchCollection mc = reg.Matches(strPage);
        if (mc.Count > 0)
        {
            // Only the first match is used, so a later, different charset declaration in the same
            // page is ignored.
            Charset = mc[0].Result("${charset}");
            Charset = Charset.Replace(" ", "");
            Charset = Charset.Replace(";", "");
            Charset = Charset.Replace("\"", "");
            Charset = Charset.Replace(">", "");
            Charset = Charset.Replace("'", "");
            Charset = Charset.Replace("/", "");
            Charset = Charset.Replace(",", "");
            Charset = Charset.Replace("</textarea", "");
            // Cases are tried in order; for example "GB2312" becomes "gb2312", "UTF-8" becomes
            // "utf-8", and "iso-8859-1" is returned unchanged.
            if (Charset.IndexOf(@"utf8") > -1)
            {
                Charset = "utf-8";
            }
            else if (Charset.ToLower().IndexOf("gb2312") > -1)
            {
                Charset = "gb2312";
            }
            else if (Charset.ToLower().IndexOf("utf-8") > -1)
            {
                Charset = "utf-8";
            }
 
        }
        // Returns an empty string when the page has no charset= token.
        return Charset;
    }
    /// <summary>
    /// 判断网页是否为乱码
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public  bool IsLuan(string strPage)
    {
        // Each match is two characters whose first character lies in U+0080 to U+00FF.
        Regex reg = new Regex(@"(?=[\x80-\xff]).{2}");
        int cnt = 0;
        MatchCollection mc = reg.Matches(strPage);
        if (mc.Count > 0)
        {
            // Counts characters in that range, or spaces, within one sampled match, so each match
            // adds at most 2.
            reg = new Regex(@"[\x80-\xff ]");
            int matchCount = mc.Count;
            // Sampling starts about a third of the way in and covers at most 50 matches; with 30
            // matches, iSec is 11 and iCount is min(18, 50) = 18, so indices 11 to 28 are read.
            int iSec = matchCount / 3 + 1;
            // With one or two matches, iCount is -1 or 0 and the loop does not run.
            int iCount = (matchCount - (iSec + 1)) < 50 ? (matchCount - (iSec + 1)) : 50;
            for (int intCount = iSec; intCount < iSec + iCount; intCount++)
            {
                MatchCollection mc2 = reg.Matches(mc[intCount].ToString());
                if (mc2.Count > 0)
                {
                    cnt += mc2.Count;
                    // At most 2 per match means at least 11 sampled matches are needed before this
                    // returns true.
                    if (cnt > 20)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        return false;
    }

}

/// <summary>
/// 用于异步返回结果的RequestState类。 
/// </summary>
public class RequestState
{
    /// <summary>
    /// requestData参数,用于存储Post数据
    /// </summary>
    public StringBuilder requestData = null;
    /// <summary>
    /// bufferRead参数
    /// </summary>
    public byte[] BufferRead = null;
    /// <summary>
    /// request参数
    /// </summary>
    public HttpWebRequest request = null;
    /// <summary>
    /// response参数
    /// </summary>
    public HttpWebResponse response = null;
    /// <summary>
    /// streamResponse参数
    /// </summary>
    public Stream streamResponse = null;
    /// <summary>
    /// 构造函数
    /// </summary>
    public RequestState()
    {
        // The read buffer is fixed at 1024 bytes, and requestData starts as an empty builder
        // rather than null.
        BufferRead = new byte[1024];
        requestData = new StringBuilder("");
        request = null;
        streamResponse = null;
    }
}
