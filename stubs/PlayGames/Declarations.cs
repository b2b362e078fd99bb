// Declarations only, for types that the game's files name in interfaces and nothing calls: the
// Play Games plugin's native configuration types and the Android Play Games binding.
namespace GooglePlayGames.Native
{
    public enum CommonStatusCodes { }
    public class PlayerStats { }
    public enum Gravity { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
    public class PendingResult<R> { }
    public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
}
