/// <summary>
/// 彩虹路（飞行时的道路）：进入与离开
/// </summary>
public class RainbowManger
{
    private static RainbowManger _instance;

    /// <summary>
    /// Creates the single shared instance on first access.
    /// </summary>
    public static RainbowManger instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RainbowManger();
            }
            return _instance;
        }
    }

    public bool isInRainbowRoad;

    public void ExitRainbowRoad()
    {
        // This only clears the flag; nothing in this class sets it to true.
        isInRainbowRoad = false;
    }
}
