// Stand-in for the ad and analytics service: outcome of showing an ad; Success, Completed and Finished are other names of Ok.
namespace Advertising.Enums
{
    public enum Result
    {
        Ok = 0,
        Success = Ok,
        Completed = Ok,
        Finished = Ok,
        ConnectionError = 1,
        Fail = 2,
        NotReady = 3
    }
}
