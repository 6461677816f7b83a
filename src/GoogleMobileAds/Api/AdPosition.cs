/*
 * Anchor choices for placing an ad on screen: top, bottom, four corners or center.
 */
namespace GoogleMobileAds.Api
{
  public enum AdPosition
  {
    Top,
    Bottom,
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight,
    Center
  };
}
