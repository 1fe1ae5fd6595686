using System;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Linq;
using Bloodstone.Core;

/// <summary>
/// Some helper class used to describe an arcade achievement.
/// Includes achievement object and some basic methods to
/// work with it.
/// </summary>
public class Achievement
{
	#region Constructors

	/// <summary>
	/// Main achievement handler constructor.
	/// </summary>
	/// <param name="achievementId">Archievement identifier issued by resoruce serivice.</param>
	public Achievement(string achievementId)
	{
		// The id is passed straight to the service calls below, so it must match an id the service
		// knows; nothing here checks it.
		AchievementID = achievementId;
	}

	#endregion
	#region Properties

	/// <summary>
	/// Achievement identifier property.
	/// </summary>
	/// <value>Value that represents achievement identifier.</value>
	public string AchievementID { get; set; }

	#endregion
	#region Public API

	/// <summary>
	/// Reveals achievement so that the player can see it in achievements list.
	/// It doesn't have any progress of course.
	/// </summary>
	public void RevealAchievement()
	{
		// Zero progress makes a hidden achievement visible without moving it toward completion.
		Social.ReportProgress(AchievementID, 0f, HandleResult);
	}

	/// <summary>
	/// Report achievement by 100% so that we can unlock it for player.
	/// </summary>
	public void UnlockAchievement()
	{
		// Progress here is a percentage, so 100 unlocks the achievement at once.
		Social.ReportProgress(AchievementID, 100f, HandleResult);
	}

	/// <summary>
	/// Report incremental achievement by some value.
	/// </summary>
	/// <param name="value">Value that will be passed as integer.</param>
	public void ReportIncrementalProgress(int value)
	{
		// Incremental achievements count steps on the service side; value is the number of steps
		// to add, and the unlock happens when the service's own target is reached.
		PlayGamesPlatform.Instance.IncrementAchievement(AchievementID, value, HandleResult);
	}

	#endregion
	#region Internal Helpers

	/// <summary>
	/// Result action that is done when we send report of achievement.
	/// At current moment does nothing.
	/// </summary>
	/// <param name="result">Status of the result.</param>
	private void HandleResult(bool result)
	{

	}

    #endregion
}


/// <summary>
/// Main achievement manager class.
/// Responsible for storing achievements as well as
/// being a helper API junction with outside classes.
/// </summary>
public class AchievementManager : Singleton<AchievementManager>
{
	// Main achievements dictionary instance.
	public static IDictionary<string, Achievement> Achievements;

	/// <summary>
	/// Static constructor that automatically assigns all the achievements
	/// to appropriate objects from resources.
	/// Also stores achievements inside the inner dictionary.
	/// </summary>
	static AchievementManager()
	{
		// Assign every achievement setting achievement
		// identifier from well-known string values.
		var achievements = new Dictionary<String, Achievement>();

		#region Level Achievements

		// Keys are the names used by the Report methods below; Dictionary.Add throws on a
		// duplicate key, which would fail the static constructor and make the whole class
		// unusable.
		achievements.Add("Freshman", new Achievement("ACHIEVEMENT_ID_FRESHMAN"));
		achievements.Add("Adept", new Achievement("ACHIEVEMENT_ID_ADEPT"));
		achievements.Add("Explorer", new Achievement("ACHIEVEMENT_ID_EXPLORER"));
		achievements.Add("LevelHunter", new Achievement("ACHIEVEMENT_ID_LEVEL_HUNTER"));
		achievements.Add("KindOfABigDeal", new Achievement("ACHIEVEMENT_ID_KIND_OF_A_BIG_DEAL"));
		achievements.Add("BeenThereDoneThat", new Achievement("ACHIEVEMENT_ID_BEEN_THERE_DONE_THAT"));

		#endregion
		#region Balls Achievements

		achievements.Add("MyFirstArcadeBalls", new Achievement("ACHIEVEMENT_ID_MY_FIRST_ARCADE_BALLS"));
		achievements.Add("BallsPioneer", new Achievement("ACHIEVEMENT_ID_BALLS_PIONEER"));
		achievements.Add("ISawWhatYouDidThere", new Achievement("ACHIEVEMENT_ID_I_SAW_WHAT_YOU_DID_THERE"));
		achievements.Add("PeopleKnowMyBalls", new Achievement("ACHIEVEMENT_ID_PEOPLE_KNOW_MY_BALLS"));
		achievements.Add("LegendaryMasterOfBalls", new Achievement("ACHIEVEMENT_ID_LEGENDARY_MASTER_OF_BALLS"));

		#endregion 
		#region Score Achievements

		achievements.Add("InitiateOfSkillz", new Achievement("ACHIEVEMENT_ID_INITIATE_OF_SKILLZ"));
		achievements.Add("AdeptOfSkillz", new Achievement("ACHIEVEMENT_ID_ADEPT_OF_SKILLZ"));
		achievements.Add("MadSkillz", new Achievement("ACHIEVEMENT_ID_MAD_SKILLZ"));
		achievements.Add("LegendarySkillz", new Achievement("ACHIEVEMENT_ID_LEGENDARY_SKILLZ"));
		achievements.Add("1337Hax0r", new Achievement("ACHIEVEMENT_ID_1337_HAX0R"));

		#endregion
		#region Time Achievements

		achievements.Add("NotTooLazy", new Achievement("ACHIEVEMENT_ID_NOT_TOO_LAZY"));
		achievements.Add("NotTooBoring", new Achievement("ACHIEVEMENT_ID_NOT_TOO_BORING"));
		achievements.Add("IHaveLifeButINeedMoreBalls", new Achievement("ACHIEVEMENT_ID_I_HAVE_LIFE_BUT_I_NEED_MORE_BALLS"));
		achievements.Add("AddictedNolife", new Achievement("ACHIEVEMENT_ID_ADDICTED_NOLIFE"));

		#endregion
		#region Try Achievements

		achievements.Add("PlayYourFirstGame", new Achievement("ACHIEVEMENT_ID_PLAY_YOUR_FIRST_GAME"));
		achievements.Add("OhNowIUnderstand", new Achievement("ACHIEVEMENT_ID_OH_NOW_I_UNDERSTAND"));
		achievements.Add("BlappyFird", new Achievement("ACHIEVEMENT_ID_BLAPPY_FIRD"));
		achievements.Add("MbiusStrip", new Achievement("ACHIEVEMENT_ID_MBIUS_STRIP"));

		#endregion
		#region Shop Achievements

		achievements.Add("FirstTimeInBigCity", new Achievement("ACHIEVEMENT_ID_FIRST_TIME_IN_BIG_CITY"));
		achievements.Add("LookinGood", new Achievement("ACHIEVEMENT_ID_LOOKIN_GOOD"));

		#endregion
		#region Special Achievements

		achievements.Add("Protector", new Achievement("ACHIEVEMENT_ID_PROTECTOR"));
		achievements.Add("SerialCleaner", new Achievement("ACHIEVEMENT_ID_SERIAL_CLEANER"));
		achievements.Add("ImNotEvenMadThatsAmazing", new Achievement("ACHIEVEMENT_ID_IM_NOT_EVEN_MAD_THATS_AMAZING"));

		#endregion

		// Store achievements as a dictionary
		// to access it easily.
		Achievements = achievements;
	}

	/// <summary>
	/// Level achievements report method.
	/// Unlocks all the achievements for complete levels
	/// as well as some special achievements.
	/// </summary>
	public static void ReportLevelProgress()
	{
		// Proceed with default methods.
		Achievements["Freshman"].ReportIncrementalProgress(1);
		// Every level achievement gets the same single step, so each unlocks when its own step
		// count on the service is reached.
		Achievements["Adept"].ReportIncrementalProgress(1);
		Achievements["Explorer"].ReportIncrementalProgress(1);
		Achievements["LevelHunter"].ReportIncrementalProgress(1);
		Achievements["KindOfABigDeal"].ReportIncrementalProgress(1);
		Achievements["BeenThereDoneThat"].ReportIncrementalProgress(1);
	}

	/// <summary>
	/// Balls achievements report method.
	/// Unlocks all the achievements for balls collected.
	/// </summary>
	public static void ReportBallsProgress()
	{
		// Proceed with default methods.
		Achievements["MyFirstArcadeBalls"].ReportIncrementalProgress(1);
		// Same pattern as levels: one step per call for every balls achievement.
		Achievements["BallsPioneer"].ReportIncrementalProgress(1);
		Achievements["ISawWhatYouDidThere"].ReportIncrementalProgress(1);
		Achievements["PeopleKnowMyBalls"].ReportIncrementalProgress(1);
		Achievements["LegendaryMasterOfBalls"].ReportIncrementalProgress(1);
	}

	/// <summary>
	/// Score achievements report method.
	/// Unlocks all the achievements for collected score.
	/// </summary>
	public static void ReportScoreProgress()
	{
		// Proceed with default methods.
		Achievements["InitiateOfSkillz"].ReportIncrementalProgress(1);
		// One step per call, not the score amount, so the service counts calls rather than points.
		Achievements["AdeptOfSkillz"].ReportIncrementalProgress(1);
		Achievements["MadSkillz"].ReportIncrementalProgress(1);
		Achievements["LegendarySkillz"].ReportIncrementalProgress(1);
		Achievements["1337Hax0r"].ReportIncrementalProgress(1);
	}

	/// <summary>
	/// Time achievements method.
	/// Unlocks all the achievements for time passed in-game.
	/// </summary>
	public static void ReportTimeProgress(float value)
	{
		// Convert value in seconds to minutes.
		var inMinutes = 60f;
		// Seconds to minutes, e.g. 600 seconds becomes 10, which unlocks the first two time
		// achievements.
		value /= inMinutes;

		#region Time Achievements	

		// Depending on value unlock the achievements.
		if (value >= 5)
		{
			// Thresholds are nested, so reaching a higher tier also unlocks every lower one, e.g.
			// 70 minutes unlocks three.
			Achievements["NotTooLazy"].UnlockAchievement();

			// Each unlock is sent again on every call that meets its threshold, so this relies on
			// repeated unlocks being harmless.
			if (value >= 10)
			{
				Achievements["NotTooBoring"].UnlockAchievement();

				if (value >= 60)
				{
					Achievements["IHaveLifeButINeedMoreBalls"].UnlockAchievement();

					if (value >= 180)
						Achievements["AddictedNolife"].UnlockAchievement();
				}
			}
		}	

		#endregion
	}

	/// <summary>
	/// Try achievement report method.
	/// Shows achievement progress.
	/// Value is an integer received from PlayerPrefs amount of tries key.
	/// </summary>
	public static void ReportNextTryProgress(int value)
	{
		// Zero or negative tries unlock nothing; any positive count unlocks the first try
		// achievement.
		if (value > 0)
		{
			Achievements["PlayYourFirstGame"].UnlockAchievement();

			// Nested tiers at 5, 15 and 50 tries, e.g. 20 tries unlocks three achievements.
			if (value >= 5)
			{
				Achievements["OhNowIUnderstand"].UnlockAchievement();

				if (value >= 15)
				{
					Achievements["BlappyFird"].UnlockAchievement();

					if (value >= 50)
					{
						Achievements["MbiusStrip"].UnlockAchievement();
					}
				}
			}
		}
	}

	/// <summary>
	/// Shop achievement report method.
	/// Unlocks shopping related achievements.
	/// </summary>
	public static void ReportShopVisit()
	{
		Achievements["FirstTimeInBigCity"].UnlockAchievement();
	}

	/// <summary>
	/// Shop achievement report method.
	/// Unlocks shopping related achievements.
	/// </summary>
	public static void ReportShopBuy()
	{
		Achievements["LookinGood"].UnlockAchievement();
	}

	/// <summary>
	/// Special achievement report method.
	/// Unlocks some special achievements.
	/// </summary>
	public static void ReportPerfectClean(int level)
	{
		// Strictly above 25, so level 25 itself does not count.
		if (level > 25)
			Achievements["SerialCleaner"].UnlockAchievement();
		// Checked independently of the first condition, so level 100 unlocks both achievements.
		if (level == 100)
			Achievements["Protector"].UnlockAchievement();
	}

	/// <summary>
	/// Special achievement report method.
	/// Unlocks some special achievements.
	/// </summary>
	public static void ReportBallMissed(int value)
	{
		// Strictly above 25, so a value of 25 does not unlock it.
		if (value > 25)
			Achievements["ImNotEvenMadThatsAmazing"].UnlockAchievement();
	}
}
