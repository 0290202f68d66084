using System.Linq;
using System.Text;
using Xunit;

/// <summary>
/// IsLuan 判断网页是否为乱码的测试
/// </summary>
public class IsLuanTests
{
    private const string Text = "中文网页内容测试乱码检测";

    /// <summary>
    /// 把中文的UTF-8字节按ISO-8859-1读出，得到乱码
    /// </summary>
    private static string Garbled(int times)
    {
        string page = string.Concat(Enumerable.Repeat(Text, times));
        return Encoding.GetEncoding("iso-8859-1").GetString(Encoding.UTF8.GetBytes(page));
    }

    [Fact]
    public void CorrectlyDecodedTextIsNotGarbled()
    {
        Assert.False(new HttpHelper().IsLuan(Text));
    }

    [Theory]
    [InlineData(1, false)]
    [InlineData(3, true)]
    [InlineData(100, true)]
    public void GarbledTextIsFoundWhenThereIsEnoughOfIt(int times, bool expected)
    {
        Assert.Equal(expected, new HttpHelper().IsLuan(Garbled(times)));
    }
}
