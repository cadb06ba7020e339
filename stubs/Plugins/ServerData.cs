// Stand-in for the server-driven settings: no network, every value is its default.
using System.Collections.Generic;

public static class ServerData
{
    /// <summary>
    /// 启动时要打开的页面（服务器下发）：无
    /// </summary>
    public static List<string> initAddPages = new List<string>();

    public static int GetIntParam(string name, int defaultValue)
    {
        return defaultValue;
    }
}
