// Stand-in for the ad and analytics service: holds the ad controller.
namespace Advertising
{
    public class Advertiser
    {
        public readonly AdController Controller = new AdController();
    }
}
