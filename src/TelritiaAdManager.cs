/// <summary>
/// Hands the game's ad placements to the ad service.
/// </summary>
public class TelritiaAdManager
{
    public void showAd(string placement)
    {
        AdService.show(placement);
    }
}
