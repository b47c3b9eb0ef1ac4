// Stand-in for the ad and analytics service: where the banner shows.
namespace Advertising.Enums
{
    public enum BannerPosition
    {
        HorizontalBottomCenter
    }
}
