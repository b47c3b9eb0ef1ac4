// Stand-in for the ad and analytics service: the ad units.
namespace Advertising
{
    public class AdController
    {
        private readonly AdUnit _video = new AdUnit();
        private readonly AdUnit _interstitial = new AdUnit();
        private readonly AdBanner _banner = new AdBanner();

        public AdUnit Video()
        {
            return _video;
        }

        public AdUnit Interstitial()
        {
            return _interstitial;
        }

        public AdBanner Banner()
        {
            return _banner;
        }
    }
}
