// Stand-in for the ad and analytics service: a video or interstitial; nothing is shown, Show reports at once.
using System;
using Advertising.Enums;

namespace Advertising
{
    public class AdUnit
    {
        public bool Ready { get; set; } = true;

        public bool IsReady()
        {
            return Ready;
        }

        public void Show(Action<Result> onResult)
        {
            onResult(Ready ? Result.Ok : Result.NotReady);
        }
    }
}
