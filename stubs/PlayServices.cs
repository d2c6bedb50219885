// Stand-in for the Google Play services types that src/Com names: declarations only, as nothing
// calls them.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }

    public interface PendingResult<R> { }

    public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
}
