namespace alreren.Common.Http
{
    /// <summary>
    /// 代理信息
    /// </summary>
    public class ProxyHelper
    {
    }
}
