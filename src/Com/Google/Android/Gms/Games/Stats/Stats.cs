/*
 * Declares Java-style interfaces for loading a player's game statistics. Stats.loadPlayerStats
 * takes a GoogleApiClient and a forceReload flag and returns a PendingResult of
 * Stats_LoadPlayerStatsResult. That result carries a Status through Result and a PlayerStats
 * through getPlayerStats.
 */
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
   public  interface PlayerStats {
        float getAverageSessionLength();
        float getChurnProbability();
        int getDaysSinceLastPlayed();
        int getNumberOfPurchases();
        int getNumberOfSessions();
        float getSessionPercentile();
        float getSpendPercentile();
        float getSpendProbability();
        float getHighSpenderProbability();
        float getTotalSpendNext28Days();
    }

    public interface Stats
    {
        PendingResult<Stats_LoadPlayerStatsResult> loadPlayerStats(GoogleApiClient apiClient, bool forceReload);
    }

    public interface Stats_LoadPlayerStatsResult : Result {
        PlayerStats getPlayerStats();
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result {
        Status getStatus();
    }

    /// <summary>
    /// The constraint limits callbacks to result types that expose getStatus.
    /// </summary>
    public interface ResultCallback<R> where R : Result
    {
        void onResult(R result);
    }
}
