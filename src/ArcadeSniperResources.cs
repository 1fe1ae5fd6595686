/// <summary>
/// Names the ten ball skins and the string identifiers for one leaderboard and twenty-nine
/// achievements. BallPrefab members take the implicit values 0 to 9 in declaration order.
/// ResourceBank.BallPrefabs maps each member to one loaded prefab, so a new member needs a matching
/// entry there or lookups for it find no key. ArcadeSniperResources holds constants only, with no
/// state or methods, and its names and values are the same as those in GPGSIds.
/// </summary>
public enum BallPrefab
{
	Default,
	Smiley,
	Ball2,
	Ball3,
	Ball4,
	Ball5,
	Ball6,
	Ball7,
	Ball8,
	Ball9,
}

/// <summary>
/// Every member is a const string, so its value is copied into each call site at compile time, and
/// a changed identifier takes effect only after the code that reads it is rebuilt.
/// </summary>
public static class ArcadeSniperResources
{
	public const string leaderboard_highscores = "<LEADERBOARD_HIGHSCORES_ID>";

	/// <summary>
	/// The twenty-nine achievement identifiers follow, in the same order and with the same values
	/// as in GPGSIds, so an edit to one list needs the same edit to the other to keep them
	/// matching.
	/// </summary>
	public const string achievement_mbius_strip = "<ACHIEVEMENT_MBIUS_STRIP_ID>";
	public const string achievement_legendary_skillz = "<ACHIEVEMENT_LEGENDARY_SKILLZ_ID>";
	public const string achievement_play_your_first_game = "<ACHIEVEMENT_PLAY_YOUR_FIRST_GAME_ID>";
	public const string achievement_not_too_lazy = "<ACHIEVEMENT_NOT_TOO_LAZY_ID>";
	public const string achievement_people_know_my_balls = "<ACHIEVEMENT_PEOPLE_KNOW_MY_BALLS_ID>";
	public const string achievement_balls_pioneer = "<ACHIEVEMENT_BALLS_PIONEER_ID>";
	public const string achievement_level_hunter = "<ACHIEVEMENT_LEVEL_HUNTER_ID>";
	public const string achievement_blappy_fird = "<ACHIEVEMENT_BLAPPY_FIRD_ID>";
	public const string achievement_i_have_life_but_i_need_more_balls = "<ACHIEVEMENT_I_HAVE_LIFE_BUT_I_NEED_MORE_BALLS_ID>";
	public const string achievement_i_saw_what_you_did_there = "<ACHIEVEMENT_I_SAW_WHAT_YOU_DID_THERE_ID>";
	public const string achievement_first_time_in_big_city = "<ACHIEVEMENT_FIRST_TIME_IN_BIG_CITY_ID>";
	public const string achievement_adept_of_skillz = "<ACHIEVEMENT_ADEPT_OF_SKILLZ_ID>";
	public const string achievement_1337_hax0r = "<ACHIEVEMENT_1337_HAX0R_ID>";
	public const string achievement_freshman = "<ACHIEVEMENT_FRESHMAN_ID>";
	public const string achievement_my_first_arcade_balls = "<ACHIEVEMENT_MY_FIRST_ARCADE_BALLS_ID>";
	public const string achievement_legendary_master_of_balls = "<ACHIEVEMENT_LEGENDARY_MASTER_OF_BALLS_ID>";
	public const string achievement_lookin_good = "<ACHIEVEMENT_LOOKIN_GOOD_ID>";
	public const string achievement_oh_now_i_understand = "<ACHIEVEMENT_OH_NOW_I_UNDERSTAND_ID>";
	public const string achievement_been_there_done_that = "<ACHIEVEMENT_BEEN_THERE_DONE_THAT_ID>";
	public const string achievement_addicted_nolife = "<ACHIEVEMENT_ADDICTED_NOLIFE_ID>";
	public const string achievement_not_too_boring = "<ACHIEVEMENT_NOT_TOO_BORING_ID>";
	public const string achievement_mad_skillz = "<ACHIEVEMENT_MAD_SKILLZ_ID>";
	public const string achievement_adept = "<ACHIEVEMENT_ADEPT_ID>";
	public const string achievement_explorer = "<ACHIEVEMENT_EXPLORER_ID>";
	public const string achievement_kind_of_a_big_deal = "<ACHIEVEMENT_KIND_OF_A_BIG_DEAL_ID>";
	public const string achievement_protector = "<ACHIEVEMENT_PROTECTOR_ID>";
	public const string achievement_serial_cleaner = "<ACHIEVEMENT_SERIAL_CLEANER_ID>";
	public const string achievement_im_not_even_mad_thats_amazing = "<ACHIEVEMENT_IM_NOT_EVEN_MAD_THATS_AMAZING_ID>";
	public const string achievement_initiate_of_skillz = "<ACHIEVEMENT_INITIATE_OF_SKILLZ_ID>";
}
