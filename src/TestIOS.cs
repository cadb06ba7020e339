/// <summary>
/// iOS 审核测试包开关：为 true 时界面走 iOS 审核版的分支（这里不是审核包）
/// </summary>
public class TestIOS
{
    private static TestIOS _instance;

    /// <summary>
    /// Created on first access and shared afterwards.
    /// </summary>
    public static TestIOS instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TestIOS();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Defaults to false, so callers take the normal branch unless this is set.
    /// </summary>
    public bool isTestIOS = false;
}
