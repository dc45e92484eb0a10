/*
 * Collects achievement and leaderboard identifier strings as public constants of one static class,
 * so callers name an entry by member rather than repeating its literal. Nothing here runs; the
 * class holds data only. Achievements are numbered 1 to 10, and leaderboards 1 to 60 plus one
 * named entry, but the members are declared out of numeric order.
 */
using UnityEngine;    
using UnityEngine.SocialPlatforms;    
using GooglePlayGames;
using GooglePlayGames.BasicApi;

/// <summary>
/// Because each member is const, its value is copied into calling code at compile time, so a
/// changed identifier only reaches code rebuilt against it. Const members can also serve as switch
/// case labels.
/// </summary>
public static class GooglePlay
{
  /// <summary>
  /// Each value is the member name upper-cased with _ID appended, e.g. achievement_6 holds
  /// ACHIEVEMENT_6_ID.
  /// </summary>
  public const string achievement_6 = "ACHIEVEMENT_6_ID";
  public const string achievement_7 = "ACHIEVEMENT_7_ID";
  public const string achievement_8 = "ACHIEVEMENT_8_ID";
  public const string achievement_9 = "ACHIEVEMENT_9_ID";
  /// <summary>
  /// The leaderboard numbers do not follow declaration order: 11, 13 and 15 onward come right after
  /// 5, and 6, 8, 10, 12 and 14 appear near the end, so look members up by name rather than by
  /// position.
  /// </summary>
  public const string leaderboard_1 = "LEADERBOARD_1_ID";
  public const string leaderboard_2 = "LEADERBOARD_2_ID";
  public const string leaderboard_3 = "LEADERBOARD_3_ID";
  public const string leaderboard_4 = "LEADERBOARD_4_ID";
  public const string leaderboard_5 = "LEADERBOARD_5_ID";
  public const string leaderboard_11 = "LEADERBOARD_11_ID";
  public const string leaderboard_7 = "LEADERBOARD_7_ID";
  public const string leaderboard_13 = "LEADERBOARD_13_ID";
  public const string leaderboard_9 = "LEADERBOARD_9_ID";
  public const string leaderboard_15 = "LEADERBOARD_15_ID";
  public const string leaderboard_16 = "LEADERBOARD_16_ID";
  public const string leaderboard_17 = "LEADERBOARD_17_ID";
  public const string leaderboard_18 = "LEADERBOARD_18_ID";
  public const string leaderboard_19 = "LEADERBOARD_19_ID";
  /// <summary>
  /// achievement_10 sits among the leaderboards, apart from achievements 6 to 9 above and 1 to 5 at
  /// the end of the class.
  /// </summary>
  public const string achievement_10 = "ACHIEVEMENT_10_ID";
  public const string leaderboard_38 = "LEADERBOARD_38_ID";
  public const string leaderboard_50 = "LEADERBOARD_50_ID";
  public const string leaderboard_51 = "LEADERBOARD_51_ID";
  public const string leaderboard_52 = "LEADERBOARD_52_ID";
  /// <summary>
  /// This is the one leaderboard named by a word instead of a number, yet its value keeps the same
  /// upper-case-plus-_ID pattern.
  /// </summary>
  public const string leaderboard_awesome = "LEADERBOARD_AWESOME_ID";
  public const string leaderboard_54 = "LEADERBOARD_54_ID";
  public const string leaderboard_55 = "LEADERBOARD_55_ID";
  public const string leaderboard_56 = "LEADERBOARD_56_ID";
  public const string leaderboard_57 = "LEADERBOARD_57_ID";
  public const string leaderboard_58 = "LEADERBOARD_58_ID";
  public const string leaderboard_59 = "LEADERBOARD_59_ID";
  public const string leaderboard_20 = "LEADERBOARD_20_ID";
  public const string leaderboard_21 = "LEADERBOARD_21_ID";
  public const string leaderboard_22 = "LEADERBOARD_22_ID";
  public const string leaderboard_23 = "LEADERBOARD_23_ID";
  public const string leaderboard_24 = "LEADERBOARD_24_ID";
  public const string leaderboard_25 = "LEADERBOARD_25_ID";
  public const string leaderboard_26 = "LEADERBOARD_26_ID";
  public const string leaderboard_27 = "LEADERBOARD_27_ID";
  public const string leaderboard_28 = "LEADERBOARD_28_ID";
  public const string leaderboard_29 = "LEADERBOARD_29_ID";
  public const string leaderboard_43 = "LEADERBOARD_43_ID";
  public const string leaderboard_44 = "LEADERBOARD_44_ID";
  public const string leaderboard_45 = "LEADERBOARD_45_ID";
  public const string leaderboard_46 = "LEADERBOARD_46_ID";
  public const string leaderboard_47 = "LEADERBOARD_47_ID";
  public const string leaderboard_48 = "LEADERBOARD_48_ID";
  public const string leaderboard_49 = "LEADERBOARD_49_ID";
  public const string leaderboard_60 = "LEADERBOARD_60_ID";
  public const string leaderboard_10 = "LEADERBOARD_10_ID";
  public const string leaderboard_12 = "LEADERBOARD_12_ID";
  public const string leaderboard_14 = "LEADERBOARD_14_ID";
  public const string leaderboard_30 = "LEADERBOARD_30_ID";
  public const string leaderboard_31 = "LEADERBOARD_31_ID";
  public const string leaderboard_32 = "LEADERBOARD_32_ID";
  public const string leaderboard_33 = "LEADERBOARD_33_ID";
  public const string leaderboard_34 = "LEADERBOARD_34_ID";
  public const string leaderboard_35 = "LEADERBOARD_35_ID";
  public const string leaderboard_36 = "LEADERBOARD_36_ID";
  public const string leaderboard_37 = "LEADERBOARD_37_ID";
  public const string leaderboard_6 = "LEADERBOARD_6_ID";
  public const string leaderboard_39 = "LEADERBOARD_39_ID";
  public const string leaderboard_8 = "LEADERBOARD_8_ID";
  public const string leaderboard_53 = "LEADERBOARD_53_ID";
  public const string leaderboard_40 = "LEADERBOARD_40_ID";
  public const string leaderboard_41 = "LEADERBOARD_41_ID";
  public const string leaderboard_42 = "LEADERBOARD_42_ID";
  /// <summary>
  /// Achievements 1 to 5 close the class, and together with 6 to 10 declared earlier they cover an
  /// unbroken range from 1 to 10.
  /// </summary>
  public const string achievement_1 = "ACHIEVEMENT_1_ID";
  public const string achievement_2 = "ACHIEVEMENT_2_ID";
  public const string achievement_3 = "ACHIEVEMENT_3_ID";
  public const string achievement_4 = "ACHIEVEMENT_4_ID";
  public const string achievement_5 = "ACHIEVEMENT_5_ID";
}
