/*
 * Declares the game's shared enumerations in the global namespace. They cover animation and
 * transition kinds, HTTP verbs, screen ratios and dialog buttons, and localisation text keys. They
 * also cover game modes, candy, block, upgrade and power-up kinds, menus, icons, achievements,
 * purchases, input and fade states, and languages. No member is given an explicit value except the
 * aliases and one explicit zero. Every other member's value is its position counted from zero, and
 * regions and blank lines do not change that count.
 */
#region ALL ENUM GENERIC TYPES do not erase this comments

#region ANIMATION TYPES
/// <summary>
/// SLIDE and InOut are aliases carrying Movement's value 0, so all three compare equal and a switch
/// cannot list them as separate cases; turning 0 back into text may give any of the three names.
/// NULL is 3.
/// </summary>
public enum TransitionType { Movement, Alpha, Scale, NULL, SLIDE = Movement, InOut = Movement };
public enum CandyAnimType { Anim_CandyInitialise, Anim_CandySelected, Anim_CandyDestroy, Anim_CandyMove };
public enum OtherAnimType { Anim_ScoreChanged, Anim_MainScoreChanged, Anim_LevelGroup_Over, Anim_LevelGroup_Idle, Anim_BtnClicked, Anim_MenuBorder};

#endregion

#region  COMMON VARIABLES FOR ALL GAME
    /// <summary>
    /// Has the same four verbs in the same order as PR_HttpType, but they are distinct types, so
    /// using one where the other is expected needs an explicit cast.
    /// </summary>
    public enum PelteRia_HttpType { GET, POST, PUT, DELETE };

    public enum ScreenAspectRatio { WideScreen_16x10, WideScreen_16x9, iPhone_3x2, iPad_4x3 };

    public enum MessageBoxType { OK, ACCEPT, OK_CANCEL, ACCEPT_CANCEL };
#endregion

#region ALL ENUM FOR GAME
/// <summary>
/// Numbering runs straight through the regions and blank lines: ID_GameTitle is 0,
/// ID_MessageShareError follows as 8, and ID_None closes the list at 14.
/// </summary>
public enum FBTextID
{
    #region FB MESSAGEBOX & AWARDS TITLE BAR
    ID_GameTitle,
    ID_GameCaption,
    ID_GameDescription,
    #endregion

    #region FB MESSAGE BOXES
    ID_MessageInvite,
    ID_MessageShareAchievement,
    ID_MessageChallenge,
    ID_MessagePushChallenge,
    ID_MessageShareSuccessful,


    ID_MessageShareError,
    ID_MessageFoundTreasure,
    #endregion

    #region FB AWARDS
    ID_AwardInvitation,
    ID_AwardShare,
    ID_AwardLike,
    #endregion

    #region FB SHARE SCORES
    ID_ShareScore,
    #endregion
    ID_None
}
public enum FacebookShareType { ShareOnWall, InviteFriends, LikeOnFacebook, None };

public enum UpgradeType{Magnet, CoinMultiply, Shield, TimeMachine, MultipleCoin, Boost, SuperBoost, Resurrection};

/// <summary>
/// Lists a name and a description key for each UpgradeType in the same order, so an upgrade's name
/// key is twice its value and its description one more; Shield (2) gives ID_Shield_Name 4 and
/// ID_Shield_Desc 5.
/// </summary>
public enum UpgradesTextID
{
    ID_Magnet_Name,    ID_Magnet_Desc,

    ID_CoinMultiply_Name,    ID_CoinMultiply_Desc,

    ID_Shield_Name,    ID_Shield_Desc,

    ID_TimeMachine_Name,    ID_TimeMachine_Desc,

    ID_MultipleCoin_Name,    ID_MultipleCoin_Desc,

    ID_Boost_Name,    ID_Boost_Desc,

    ID_SuperBoost_Name,    ID_SuperBoost_Desc,

    ID_Resurrection_Name, ID_Resurrection_Desc,
};

public enum GridType { Grid_9x9, Grid_7x7, Grid_5x5};


/// <summary>
/// Values here do not line up with CandyType's block entries: BlockType.Chocolate is 0 while
/// CandyType.Block_Chocolate is 6.
/// </summary>
public enum BlockType
{
    Chocolate, Jelly, DoubleJelly
};

public enum GameType
{
    TutorialPop, TutorialPowerups, TutorialChocolate,
    TargetScore, TargetMove, TargetTime,
    TargetBlocks, TargetBlocksAndMoves, TargetBlocksAndTime,
    TargetChocolates, TargetChocolatesAndMoves, TargetChocolatesAndTime, 
    TargetJelly, TargetJellyAndMoves, TargetJellyAndTime, None
};

/// <summary>
/// The six fruits take 0 to 5 and the four block kinds 6 to 9, so any value below 6 is a fruit.
/// </summary>
public enum CandyType
{
    Apple, Blueberry, Grape, Mango, Orange, Pear,
    Block_Chocolate, Block_DoubleChocolate, Block_Jelly, Block_DoubleJelly,
};

public enum CoinType{ Coin, Star};

public enum SwipeType{Left, Right, None};

/// <summary>
/// None is the last member at 13; the trailing comma adds no value.
/// </summary>
public enum EMenu{MainMenu, RestartMenu, SummaryMenu, LoadingMenu, HighscoreMenu, CreditsMenu, TutorialsMenu, LevelSelectionMenu, 
    FBLoginMenu, FBChallengeMenu, StoreMenu, UpgradesMenu, AchievementMenu, None,};

#region TEXT ENUM
public enum TextID
{
    ID_Play, ID_Highscores, ID_Challenges, ID_Upgrades, ID_Moregames, ID_WeeklyRank, ID_GlobalRank, ID_ChallengeEndText, ID_ChallengeEndTime,
    ID_FacebookOffer, ID_InviteFriends, ID_ShareOnFB, ID_LikeUsOnFB, ID_Profile,

    ID_Weekly, ID_AllTime, ID_Global, ID_Brag, ID_TotalDistance, ID_LongestDistance, ID_CurDistance, ID_Coins, ID_Meter,

    ID_Animation, ID_GameArtists, ID_Producer, ID_Programmer, ID_SoundAndMusic, ID_GameTesters, ID_Animation_Names, ID_GameArtists_Names, 
    ID_Producer_Names, ID_Programmer_Names, ID_SoundAndMusic_Names, ID_GameTesters_Names,
    ID_None
};

/// <summary>
/// Starts at 0 and alternates name and description over 26 achievements, so entry k has its name at
/// 2k and description at 2k+1; ID_Genius_Name is 48.
/// </summary>
public enum AchievementsTextID
{
    ID_FirstRunner_Name = 0, ID_FirstRunner_Desc, 
    ID_Startupman_Name, ID_Startupman_Desc, 
    ID_Broker_Name, ID_Broker_Desc,
    ID_BusinessMan_Name, ID_BusinessMan_Desc,
    ID_BigBoss_Name, ID_BigBoss_Desc,
    ID_Millionaire_Name, ID_Millionaire_Desc,
    ID_Collector_Name, ID_Collector_Desc,
    ID_MoneySaver_Name, ID_MoneySaver_Desc, 
    ID_GreedyHero_Name, ID_GreedyHero_Desc,
    ID_Booster_Name, ID_Booster_Desc, 
    ID_MiniBoosterCollector_Name, ID_MiniBoosterCollector_Desc,
    ID_SuperBooster_Name, ID_SuperBooster_Desc, 
    ID_SuperBoosterCollector_Name, ID_SuperBoosterCollector_Desc,
    ID_InvisibleMan_Name, ID_InvisibleMan_Desc,
    ID_TimeMachiner_Name, ID_TimeMachiner_Desc, 
    ID_Magnetic_Name, ID_Magnetic_Desc, 
    ID_Undead_Name, ID_Undead_Desc,
    ID_Heavener_Name, ID_Heavener_Desc,
    ID_Runner_Name, ID_Runner_Desc,
    ID_Marathoner_Name, ID_Marathoner_Desc,
    ID_LightSpeed_Name, ID_LightSpeed_Desc,
    ID_MagnetifyMan_Name, ID_MagnetifyMan_Desc,
    ID_SlowMotioner_Name, ID_SlowMotioner_Desc,
    ID_ShieldMan_Name, ID_ShieldMan_Desc,
    ID_Genius_Name, ID_Genius_Desc,
    ID_FutureMillionaire_Name, ID_FutureMillionaire_Desc, 
};

/// <summary>
/// The remove-ads pair comes first, so each coin pack sits one pair after its PurchaseType value:
/// CoinsMediumPack (1) matches ID_BuyCoinsMediumPack_Name at 4.
/// </summary>
public enum StoreTextID
{
    ID_RemoveAds_Name, ID_RemoveAds_Desc,
    ID_BuyCoinsSmallPack_Name, ID_BuyCoinsSmallPack_Desc,
    ID_BuyCoinsMediumPack_Name, ID_BuyCoinsMediumPack_Desc,
    ID_BuyCoinsLargePack_Name, ID_BuyCoinsLargePack_Desc
};

public enum MiscTextID
{
    ID_Congratulations, ID_Successful, ID_Credited, ID_Error, ID_ErrorConnection, ID_ErrorPurchase,
    ID_Achievements,
    ID_Accept, ID_OK, ID_Cancel, ID_GetIt, ID_Upgrade, ID_Buy, ID_Back, ID_Logout, ID_NoCoins, ID_ResDieMessage,
    ID_ResRestoreLife, ID_LetItBe, ID_Use, ID_Bonus, ID_MessageUseBoost, ID_Restart, ID_Share, ID_Exit, ID_Resume, ID_RateUs, ID_MessageRating,
    ID_None
};
#endregion

/// <summary>
/// Max is 17, the count of icons before it; the last five icons follow PowerupsType order, so icon
/// value equals 12 plus the power-up value.
/// </summary>
public enum IconType
{
    Icon_Achievement, Icon_Info, Icon_Store, Icon_Settings, Icon_Help, Icon_Life, Icon_Sound, Icon_Next, Icon_Back, 
    Icon_Restart, Icon_Tick, Icon_StageSelect, Icon_HorizontalClear, Icon_VerticalClear, Icon_Bomb, Icon_MasterBomb, Icon_MagicCandy,
    Max
};

/// <summary>
/// Max is 4, one past Palace.
/// </summary>
public enum EnvironmentType { Ground, Village, Town, Palace, Max };

public enum OptionsType { MainMenu, BackOptions, InGamePause};

public enum PowerupsType { HorizontalClear, VerticalClear, Bomb, MasterBomb, MagicCandy};

/// <summary>
/// Max is 12, the number of kinds listed before it.
/// </summary>
public enum AchievementType {CandyPopper,
                             FirstHouseTravelled, 
                             HalfEpisodesCompleted, 
                             Traveller,
                             FullEpisodesCompleted,
                             CandyLearner,
                             PowerupsLearner,
                             HorizontalClear,
                             VerticalClear,
                             Bomber, 
                             Magician, 
                             Masterybomber,
                             Max,
};

public enum PurchaseType{CoinsSmallPack, CoinsMediumPack, CoinsLargePack, None};

public enum TouchState{ Down, Up, Moved, Hold};

/// <summary>
/// In is an alias of FadeToBlack, both 0.
/// </summary>
public enum EFadeType{FadeToBlack, FadeToNormal, In = FadeToBlack};

public enum ELanguage{ ELang_English, ELang_Myanmar, ELang_China};
#endregion

#region MULTIPLAYER ALDAREX
public enum RequestType { AskForLife, SendLife };
public enum TextFieldType { Normal, Password };
public enum PR_HttpType { GET, POST, PUT, DELETE };
#endregion
#endregion
