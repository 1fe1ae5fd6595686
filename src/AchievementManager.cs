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
		achievements.Add("Freshman", new Achievement(ArcadeSniperResources.achievement_freshman));
		achievements.Add("Adept", new Achievement(ArcadeSniperResources.achievement_adept));
		achievements.Add("Explorer", new Achievement(ArcadeSniperResources.achievement_explorer));
		achievements.Add("LevelHunter", new Achievement(ArcadeSniperResources.achievement_level_hunter));
		achievements.Add("KindOfABigDeal", new Achievement(ArcadeSniperResources.achievement_kind_of_a_big_deal));
		achievements.Add("BeenThereDoneThat", new Achievement(ArcadeSniperResources.achievement_been_there_done_that));

		#endregion
		#region Balls Achievements

		achievements.Add("MyFirstArcadeBalls", new Achievement(ArcadeSniperResources.achievement_my_first_arcade_balls));
		achievements.Add("BallsPioneer", new Achievement(ArcadeSniperResources.achievement_balls_pioneer));
		achievements.Add("ISawWhatYouDidThere", new Achievement(ArcadeSniperResources.achievement_i_saw_what_you_did_there));
		achievements.Add("PeopleKnowMyBalls", new Achievement(ArcadeSniperResources.achievement_people_know_my_balls));
		achievements.Add("LegendaryMasterOfBalls", new Achievement(ArcadeSniperResources.achievement_legendary_master_of_balls));

		#endregion 
		#region Score Achievements

		achievements.Add("InitiateOfSkillz", new Achievement(ArcadeSniperResources.achievement_initiate_of_skillz));
		achievements.Add("AdeptOfSkillz", new Achievement(ArcadeSniperResources.achievement_adept_of_skillz));
		achievements.Add("MadSkillz", new Achievement(ArcadeSniperResources.achievement_mad_skillz));
		achievements.Add("LegendarySkillz", new Achievement(ArcadeSniperResources.achievement_legendary_skillz));
		achievements.Add("1337Hax0r", new Achievement(ArcadeSniperResources.achievement_1337_hax0r));

		#endregion
		#region Time Achievements

		achievements.Add("NotTooLazy", new Achievement(ArcadeSniperResources.achievement_not_too_lazy));
		achievements.Add("NotTooBoring", new Achievement(ArcadeSniperResources.achievement_not_too_boring));
		achievements.Add("IHaveLifeButINeedMoreBalls", new Achievement(ArcadeSniperResources.achievement_i_have_life_but_i_need_more_balls));
		achievements.Add("AddictedNolife", new Achievement(ArcadeSniperResources.achievement_addicted_nolife));

		#endregion
		#region Try Achievements

		achievements.Add("PlayYourFirstGame", new Achievement(ArcadeSniperResources.achievement_play_your_first_game));
		achievements.Add("OhNowIUnderstand", new Achievement(ArcadeSniperResources.achievement_oh_now_i_understand));
		achievements.Add("BlappyFird", new Achievement(ArcadeSniperResources.achievement_blappy_fird));
		achievements.Add("MbiusStrip", new Achievement(ArcadeSniperResources.achievement_mbius_strip));

		#endregion
		#region Shop Achievements

		achievements.Add("FirstTimeInBigCity", new Achievement(ArcadeSniperResources.achievement_first_time_in_big_city));
		achievements.Add("LookinGood", new Achievement(ArcadeSniperResources.achievement_lookin_good));

		#endregion
		#region Special Achievements

		achievements.Add("Protector", new Achievement(ArcadeSniperResources.achievement_protector));
		achievements.Add("SerialCleaner", new Achievement(ArcadeSniperResources.achievement_serial_cleaner));
		achievements.Add("ImNotEvenMadThatsAmazing", new Achievement(ArcadeSniperResources.achievement_im_not_even_mad_thats_amazing));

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
		// Seconds to minutes, e.g. 600 seconds becomes 10, which unlocks the first two time
		// achievements.
		value /= 60f;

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
