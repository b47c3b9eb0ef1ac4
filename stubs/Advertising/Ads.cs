// Stand-in for the ad and analytics service: its entry point; events are written to the console.
using System;
using System.Collections.Generic;
using System.Linq;
using Advertising;

public class Ads
{
    public static readonly Ads Instance = new Ads();

    public readonly Advertiser Advertise = new Advertiser();

    public void SendEvent(string name, Dictionary<string, object> parameters)
    {
        Console.WriteLine("Event " + name + ": " + string.Join(", ", parameters.Select(x => x.Key + "=" + x.Value)));
    }
}
