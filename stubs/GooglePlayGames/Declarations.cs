// Stand-in for the Google Play Games plugin, not its code: types that the game's files only name.
namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes
    {
    }

    public class PlayerStats
    {
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration
    {
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class PendingResult<T>
    {
    }

    public class GoogleApiClient
    {
    }

    public class Status
    {
    }
}
