/// <summary>
/// Asks the player to rate the game; the rate button opens the store page of the current market.
/// </summary>
public class UIRateWindow : UIWindow
{
    public void Open()
    {
        OpenWindow();
    }

    public void Rate_OnClick()
    {
        MarketManager.Instance.OpenRateUs();
        CloseWindow();
    }
}
