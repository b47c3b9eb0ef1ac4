// Stand-in for the ad and analytics service: the banner; it only remembers whether it is shown.
using Advertising.Enums;

namespace Advertising
{
    public class AdBanner
    {
        public bool Shown { get; private set; }

        public void Show(BannerPosition position, float offset)
        {
            Shown = true;
        }

        public void Hide()
        {
            Shown = false;
        }
    }
}
