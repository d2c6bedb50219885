/*
 * Holds Google Play Games IDs for achievements and leaderboards as string constants, each paired
 * with its in-game title in the trailing comment. Several achievements are tiers of one series,
 * marked Ⅰ, Ⅱ or Ⅲ in that comment, and the constant names do not always match the tier.
 */
using GooglePlayGames.BasicApi;

public static class GPGSIds
{
    public const string achievement_6 = "<ACHIEVEMENT_6_ID>"; // 連打君(Ⅰ)
    public const string achievement_7 = "<ACHIEVEMENT_7_ID>"; // 回転君(Ⅰ)
    public const string achievement_8 = "<ACHIEVEMENT_8_ID>"; // 土砂降り(Ⅰ)
    public const string achievement_9 = "<ACHIEVEMENT_9_ID>"; // 霧(Ⅰ)
    /// <summary>
    /// Tier Ⅱ of the rotation series whose tier Ⅰ is achievement_7; refer to the name exactly as it
    /// stands.
    /// </summary>
    public const string achievement______ = "<ACHIEVEMENT_ROTATION_2_ID>"; // 回転君（Ⅱ）
    /// <summary>
    /// Tier Ⅰ of the arcade series, whose tier Ⅲ is achievement_arcade_master.
    /// </summary>
    public const string achievement_acade_beginner = "<ACHIEVEMENT_ACADE_BEGINNER_ID>"; // アーケードマスター(Ⅰ)
    public const string achievement_timeless_expert = "<ACHIEVEMENT_TIMELESS_EXPERT_ID>"; // タイムレス(Ⅲ)
    public const string achievement_challenge_expert = "<ACHIEVEMENT_CHALLENGE_EXPERT_ID>"; // チャレンジ(Ⅲ)
    public const string achievement_yet_delected = "<ACHIEVEMENT_YET_DELECTED_ID>"; // 昼下がり
    /// <summary>
    /// One of three leaderboards, with the timeless and arcade rankings.
    /// </summary>
    public const string leaderboard_challenge_ranking = "<LEADERBOARD_CHALLENGE_RANKING_ID>"; // チャレンジランキング
    public const string achievement_newbies_new_game = "<ACHIEVEMENT_NEWBIES_NEW_GAME_ID>"; // 始めの一歩(Ⅰ)
    /// <summary>
    /// Tiers Ⅰ and Ⅱ of one series are on this line and the next.
    /// </summary>
    public const string achievement_10 = "<ACHIEVEMENT_10_ID>"; // 天災(Ⅰ)
    public const string achievement_11 = "<ACHIEVEMENT_11_ID>"; // 天災(Ⅱ)
    public const string leaderboard_timeless_ranking = "<LEADERBOARD_TIMELESS_RANKING_ID>"; // タイムレスランキング
    public const string leaderboard_acade_ranking = "<LEADERBOARD_ACADE_RANKING_ID>"; // アーケードランキング
    public const string achievement_yee_yee_yee = "<ACHIEVEMENT_YEE_YEE_YEE_ID>"; // 爆誕
    public const string achievement_100_combo = "<ACHIEVEMENT_100_COMBO_ID>"; // 連鎖反応
    public const string achievement_time_stopper = "<ACHIEVEMENT_TIME_STOPPER_ID>"; // タイムストッパー
    /// <summary>
    /// Hit-count achievements for 1000 and 5000 appear further down, and only this one is marked
    /// tier Ⅱ.
    /// </summary>
    public const string achievement_10000_hit = "<ACHIEVEMENT_10000_HIT_ID>"; // 計10000回(Ⅱ)
    public const string achievement_arcade_master = "<ACHIEVEMENT_ARCADE_MASTER_ID>"; // アーケードマスター(Ⅲ)
    /// <summary>
    /// Tier Ⅰ of the challenge series, whose tier Ⅱ is achievement_challenge_beginner and tier Ⅲ is
    /// achievement_challenge_expert.
    /// </summary>
    public const string achievement_challenger_of_challenge = "<ACHIEVEMENT_CHALLENGER_OF_CHALLENGE_ID>"; // チャレンジ(Ⅰ)
    public const string achievement_timeless_beginner = "<ACHIEVEMENT_TIMELESS_BEGINNER_ID>"; // タイムレス(Ⅰ)
    public const string achievement_time_controller = "<ACHIEVEMENT_TIME_CONTROLLER_ID>"; // タイムコントローラー
    public const string achievement_the_legend = "<ACHIEVEMENT_THE_LEGEND_ID>"; // 伝説
    public const string achievement_1000_hit = "<ACHIEVEMENT_1000_HIT_ID>"; // 計1000回
    public const string achievement_5000_hit = "<ACHIEVEMENT_5000_HIT_ID>"; // 計5000回
    /// <summary>
    /// Has no suffix, so it is referred to exactly as achievement.
    /// </summary>
    public const string achievement = "<ACHIEVEMENT_MIDNIGHT_ID>"; // 真夜中
    public const string achievement_ranker = "<ACHIEVEMENT_RANKER_ID>"; // ランカー
    public const string achievement_here_comes_new_character = "<ACHIEVEMENT_HERE_COMES_NEW_CHARACTER_ID>"; // キャラクター増加
    public const string achievement_challenge_beginner = "<ACHIEVEMENT_CHALLENGE_BEGINNER_ID>"; // チャレンジ（Ⅱ）
    public const string achievement_window_breaker = "<ACHIEVEMENT_WINDOW_BREAKER_ID>"; // 連続窓割り
    public const string achievement_2 = "<ACHIEVEMENT_2_ID>"; // 夜明け
    public const string achievement_3 = "<ACHIEVEMENT_3_ID>"; // 霧晴れ
    public const string achievement_4 = "<ACHIEVEMENT_4_ID>"; // 天気雨
    public const string achievement_5 = "<ACHIEVEMENT_5_ID>"; // 晴れ
}
