/*
 * Loads UI prefabs, one text prefab and sound clips from Unity Resources folders in Awake and
 * publishes them through public static fields, so any script can instantiate them without a
 * reference to this component. Awake calls one loader per asset group. Each loader builds a path
 * from a folder prefix plus the asset name, casts what Resources.Load returns, and then passes
 * each loaded field to a Check method, which only prints a message when the asset is missing.
 * Readers of these statics depend on this Awake having run: until it does, the fields it fills are
 * null, and a missing asset also leaves its field null instead of stopping startup.
 */
using UnityEngine;

// This class loads all the prefabs and stores them.
// It is useful for storing it in Static global variables, so it will be available everywhere
public class MenuResources : MonoBehaviour
{
    /// <summary>
    /// Button prefabs filled by LoadButtons. Each loaded asset name equals its field name, and that
    /// same string is the label printed when the load fails.
    /// </summary>
    public static GameObject btnMain;
    public static GameObject btnMainSmall;
    public static GameObject btnCorner;
    public static GameObject btnCircle;
    public static GameObject btnFacebook;
    public static GameObject btnFBMain;
    public static GameObject btnStage;
    public static GameObject btnSquareRounded;
    public static GameObject btnBack;
    public static GameObject btnBackTop;
    public static GameObject btnGameItem;
    public static GameObject ProfilePicture;

    public static GameObject HighScoreField;
    public static GameObject HighScore;
    
    /// <summary>
    /// Panels, boxes and list items. Those assigned in this file come from LoadCustoms, where the
    /// asset name again equals the field name.
    /// </summary>
    public static GameObject CreditsBox;
    public static GameObject GameAnalytics;
    public static GameObject GameStatusMessage;
    public static GameObject StoreItem;
    public static GameObject UpgradesBox;
    public static GameObject UpgradeItem;
    public static GameObject AchievementItem;
    public static GameObject AchievementsBox;
    public static GameObject RewardsScreen;
    public static GameObject ChallengeBox;
    public static GameObject PlayerScoreItem;
    public static GameObject PlayerInfoBox;
    public static GameObject BusyIndicator;

    public static GameObject Quad_TopLayer;
    public static GameObject MessageBox;
    public static GameObject MessageBoxWithButtons;
    public static GameObject SummaryBox;
    public static GameObject ResurrectionBox;
    
    public static GameObject MessageBoxSmall;
    public static GameObject MessageBoxConfirmation;
    public static GameObject Quad_TopLayerA;
    public static GameObject LoadingBox;
    public static GameObject BriefingBox;
    public static GameObject StoreBox;
    public static GameObject FriendsMessageBox;
    public static GameObject FBRequestItem;
    public static GameObject TutorialsBox;
    public static GameObject InGameFriendsItem;
    public static GameObject ReadyBox;
    public static GameObject LevelSelectionBox;
    public static GameObject OptionsBox;
    public static GameObject FriendInfoBox;
    public static GameObject RemainingBlocksBox;
    public static GameObject StoreItemBox;
    public static GameObject MoreGamesItem;
    public static GameObject MoreGamesBox;

    /// <summary>
    /// HUD, border, grid and background prefabs, spread over LoadHUD, LoadGrids and
    /// LoadBackgrounds. Icons holds one prefab per IconType value and is indexed by casting that
    /// value to int.
    /// </summary>
    public static GameObject GameLogo;
    public static GameObject Back_MainMenuButtonHolder;
    public static GameObject Border_HorizontalBottom;
    public static GameObject Border_HorizontalTop;
    public static GameObject Border_Vertical;
    public static GameObject Border_Top;
    public static GameObject Back_GridA;
    public static GameObject Back_GridB;
    public static GameObject Back_MainMenu;
    public static GameObject Back_Store;
    public static GameObject[] Icons;
    public static GameObject Txt_BradBunR;

    //Sounds Effects
    public static AudioClip SFX_CandySelect;
    /// <summary>
    /// Filled by LoadSoundEffects from the SFXs folder. Each clip is checked with CheckAudioClip,
    /// which prints one message per missing clip.
    /// </summary>
    public static AudioClip SFX_Appear007;
    public static AudioClip SFX_Appear013;
    public static AudioClip SFX_Appear024;
    public static AudioClip SFX_Appear029;
    public static AudioClip SFX_DestructionMedium;
    public static AudioClip SFX_Ready;
    public static AudioClip SFX_Go;
    public static AudioClip SFX_Clappings;
    public static AudioClip SFX_Death;

    //Text IDs
    public static string Text_Successful = "ID_Successful";
    /// <summary>
    /// Each value is the field name with its Text_ prefix swapped for ID_; for example, Text_Sorry
    /// holds "ID_Sorry". The fields are static but not readonly, so an assignment anywhere changes
    /// the value every reader sees.
    /// </summary>
    public static string Text_MessageShareSuccessful = "ID_MessageShareSuccessful";
    public static string Text_Error = "ID_Error";
    public static string Text_MessageShareError = "ID_MessageShareError";
    public static string Text_Sorry = "ID_Sorry";
    public static string Text_Message_LifeRunOut = "ID_Message_LifeRunOut";

    /// <summary>
    /// Unity calls Awake when this component is loaded on an active object. The loaders do not
    /// depend on one another, so their order only changes the order of the Not Loaded messages.
    /// Because results land in static fields, a second MenuResources instance would overwrite them
    /// with its own loads.
    /// </summary>
    public void Awake()
    {
        LoadButtons();
        LoadTexts();
        LoadCustoms();
        LoadHUD();
        LoadIcons();
        LoadGrids();
        LoadBackgrounds();
        LoadSoundEffects();
    }

    private void LoadTexts()
    {
        // Resources paths are relative to a Resources folder and carry no file extension, so this
        // load asks for Prefabs/Texts/Txt_BradBunR.
        string resourcepath = "Prefabs/Texts/";
        Txt_BradBunR = (GameObject)Resources.Load(resourcepath + "Txt_BradBunR");

        CheckObject(Txt_BradBunR, "Txt_BradBunR");
    }

    private void LoadSoundEffects()
    {
        string resourcepath = "SoundAndMusic/SFXs/";

        // When no asset exists at the path, Resources.Load returns null and the cast passes it
        // through, so the field just stays null. An asset of another type at that path would make
        // the cast throw instead.
        SFX_CandySelect = (AudioClip)Resources.Load(resourcepath + "SFX_CandySelect");

        SFX_Appear007 = (AudioClip)Resources.Load(resourcepath + "SFX_Appear007");
        SFX_Appear013 = (AudioClip)Resources.Load(resourcepath + "SFX_Appear013");
        SFX_Appear024 = (AudioClip)Resources.Load(resourcepath + "SFX_Appear024");
        SFX_Appear029 = (AudioClip)Resources.Load(resourcepath + "SFX_Appear029");

        SFX_Ready = (AudioClip)Resources.Load(resourcepath + "SFX_Ready");
        SFX_Go=(AudioClip)Resources.Load(resourcepath + "SFX_Go");

        SFX_DestructionMedium=(AudioClip)Resources.Load(resourcepath + "SFX_DestructionMedium");
        SFX_Clappings=(AudioClip)Resources.Load(resourcepath + "SFX_Clappings");

        SFX_Death = (AudioClip)Resources.Load(resourcepath + "SFX_Death");

        // Every load finishes before any check runs, and the checks only print. A missing clip
        // therefore never stops later clips from loading.
        CheckAudioClip(SFX_CandySelect, "SFX_CandySelect");
        CheckAudioClip(SFX_Appear007, "SFX_Appear007");
        CheckAudioClip(SFX_Appear013, "SFX_Appear013");
        CheckAudioClip(SFX_Appear024, "SFX_Appear024");
        CheckAudioClip(SFX_Appear029, "SFX_Appear029");

        CheckAudioClip(SFX_Ready, "SFX_Ready");
        CheckAudioClip(SFX_Go, "SFX_Go");

        CheckAudioClip(SFX_DestructionMedium, "SFX_DestructionMedium");
        CheckAudioClip(SFX_Clappings, "SFX_Clappings");

        CheckAudioClip(SFX_Death, "SFX_Death");
    }

    private void LoadGrids()
    {
        // Borders and grids share the HUDs folder with LoadHUD and LoadIcons, so moving that
        // folder means changing all three path strings.
        string resourcepath = "2DToolkitResources/HUDs/";

        Border_HorizontalBottom = (GameObject)Resources.Load(resourcepath + "Border_HorizontalBottom");
        Border_HorizontalTop = (GameObject)Resources.Load(resourcepath + "Border_HorizontalTop");
        Border_Vertical = (GameObject)Resources.Load(resourcepath + "Border_Vertical");
        Border_Top = (GameObject)Resources.Load(resourcepath + "Border_Top");

        Back_GridA = (GameObject)Resources.Load(resourcepath + "Back_GridA");
        Back_GridB = (GameObject)Resources.Load(resourcepath + "Back_GridB");

        CheckObject(Border_HorizontalBottom, "Border_HorizontalBottom");
        CheckObject(Border_HorizontalTop, "Border_HorizontalTop");
        CheckObject(Border_Vertical, "Border_Vertical");
        CheckObject(Border_Top, "Border_Top");

        CheckObject(Back_GridA, "Back_GridA");
        CheckObject(Back_GridB, "Back_GridB");
    }

    private void LoadCustoms()
    {
        // All panel prefabs come from the Customs folder. Each prefab is looked up under a name
        // equal to its field name.
        string resourcepath = "2DToolkitResources/Customs/";

        CreditsBox = (GameObject)Resources.Load(resourcepath + "CreditsBox");

        Quad_TopLayer = (GameObject)Resources.Load(resourcepath + "Quad_TopLayer");
        Quad_TopLayerA = (GameObject)Resources.Load(resourcepath + "Quad_TopLayerA");
        SummaryBox=(GameObject)Resources.Load(resourcepath + "SummaryBox");
        ReadyBox=(GameObject)Resources.Load(resourcepath + "ReadyBox");

        MessageBox = (GameObject)Resources.Load(resourcepath + "MessageBox");
        MessageBoxSmall = (GameObject)Resources.Load(resourcepath + "MessageBoxSmall");
        MessageBoxConfirmation = (GameObject)Resources.Load(resourcepath + "MessageBoxConfirmation");
        MessageBoxWithButtons = (GameObject)Resources.Load(resourcepath + "MessageBoxWithButtons");

        FriendsMessageBox = (GameObject)Resources.Load(resourcepath+"FriendsMessageBox");
        FBRequestItem = (GameObject)Resources.Load(resourcepath + "FBRequestItem");

        LevelSelectionBox = (GameObject)Resources.Load(resourcepath + "LevelSelectionBox");
        OptionsBox = (GameObject)Resources.Load(resourcepath + "OptionsBox");

        LoadingBox=(GameObject)Resources.Load(resourcepath+"LoadingBox");
        BriefingBox = (GameObject)Resources.Load(resourcepath + "BriefingBox");

        FriendInfoBox = (GameObject)Resources.Load(resourcepath + "FriendInfoBox");
        RemainingBlocksBox = (GameObject)Resources.Load(resourcepath + "RemainingBlocksBox");

        StoreBox = (GameObject)Resources.Load(resourcepath + "StoreBox");
        AchievementsBox = (GameObject)Resources.Load(resourcepath + "AchievementsBox");
        AchievementItem = (GameObject)Resources.Load(resourcepath + "AchievementItem");
        TutorialsBox = (GameObject)Resources.Load(resourcepath + "TutorialsBox");

        StoreItemBox=(GameObject)Resources.Load(resourcepath+"StoreItemBox");
        MoreGamesItem = (GameObject)Resources.Load(resourcepath + "MoreGamesItem");
        MoreGamesBox = (GameObject)Resources.Load(resourcepath + "MoreGamesBox");

        // The checks repeat the grouping of the loads. A new prefab needs both a load line and a
        // check line, because a load without a check fails silently as a null field.
        CheckObject(CreditsBox, "CreditsBox");

        CheckObject(Quad_TopLayer,"Quad_TopLayer");
        CheckObject(Quad_TopLayerA,"Quad_TopLayerA");
        CheckObject(SummaryBox,"SummaryBox");
        CheckObject(ReadyBox,"ReadyBox");

        CheckObject(MessageBox, "MessageBox");
        CheckObject(MessageBoxSmall, "MessageBoxSmall");
        CheckObject(MessageBoxConfirmation, "MessageBoxConfirmation");
        CheckObject(MessageBoxWithButtons, "MessageBoxWithButtons");

        CheckObject(FriendsMessageBox, "FriendsMessageBox");
        CheckObject(FBRequestItem, "FBRequestItem");

        CheckObject(LevelSelectionBox, "LevelSelectionBox");
        CheckObject(OptionsBox, "OptionsBox");

        CheckObject(LoadingBox,"LoadingBox");
        CheckObject(BriefingBox, "BriefingBox");

        CheckObject(FriendInfoBox,"FriendInfoBox");
        CheckObject(RemainingBlocksBox,"RemainingBlocksBox");

        CheckObject(StoreBox, "StoreBox");
        CheckObject(AchievementsBox, "AchievementsBox");
        CheckObject(AchievementItem, "AchievementItem");
        CheckObject(TutorialsBox, "TutorialsBox");

        CheckObject(StoreItemBox, "StoreItemBox");
        CheckObject(MoreGamesItem, "MoreGamesItem");
        CheckObject(MoreGamesBox, "MoreGamesBox");
    }

    private void LoadButtons()
    {
        string resourcepath = "2DToolkitResources/Buttons/";

        // With this prefix, btnBack resolves to 2DToolkitResources/Buttons/btnBack. The menu
        // screens pass that prefab to CreateScaleButton for their back buttons.
        btnMain= (GameObject)Resources.Load(resourcepath + "btnMain");
        btnMainSmall=(GameObject)Resources.Load(resourcepath + "btnMainSmall");
        btnCorner = (GameObject)Resources.Load(resourcepath + "btnCorner");
        btnCircle = (GameObject)Resources.Load(resourcepath + "btnCircle");
        btnFacebook = (GameObject)Resources.Load(resourcepath + "btnFacebook");
        btnFBMain = (GameObject)Resources.Load(resourcepath + "btnFBMain");
        btnStage = (GameObject)Resources.Load(resourcepath + "btnStage");
        btnSquareRounded=(GameObject)Resources.Load(resourcepath+"btnSquareRounded");
        btnBack = (GameObject)Resources.Load(resourcepath + "btnBack");
        btnBackTop = (GameObject)Resources.Load(resourcepath + "btnBackTop");
        btnGameItem = (GameObject)Resources.Load(resourcepath + "btnGameItem");

        CheckObject(btnMain,"btnMain");
        CheckObject(btnMainSmall, "btnMainSmall");
        CheckObject(btnCorner,"btnCorner");
        CheckObject(btnCircle,"btnCircle");
        CheckObject(btnFacebook,"btnFacebook");
        CheckObject(btnFBMain, "btnFBMain");
        CheckObject(btnStage, "btnStage");
        CheckObject(btnSquareRounded, "btnSquareRounded");
        CheckObject(btnBack, "btnBack");
        CheckObject(btnBackTop, "btnBackTop");
        CheckObject(btnGameItem, "btnGameItem");
    }

    private void LoadIcons()
    {
        string resourcepath = "2DToolkitResources/HUDs/";
        
        // IconType values must run from 0 to Max with no gaps, so that each index names an icon.
        int enumlength = (int)IconType.Max;
        // The array length is the integer value of IconType.Max, so Max gets no slot and no prefab
        // of its own. If Max were 0, the array would be empty and the loop would not run.
        Icons = new GameObject[enumlength];
        for (int i = 0; i < enumlength; i++)
        {
            // Enum.ToString gives the member name, so each icon prefab must be named exactly like
            // its IconType member. An integer with no matching member would give its digits
            // instead, such as "7", and that load would fail and print.
            string item=((IconType)i).ToString();
            Icons[i] = (GameObject)Resources.Load(resourcepath+item);
            // Checking inside the loop reports each missing icon under its own enum name.
            CheckObject(Icons[i], item);
        }
    }

    private void LoadHUD()
    {
        string resourcepath = "2DToolkitResources/HUDs/";

        // GameLogo and the main menu button holder also come from the HUDs folder that LoadGrids
        // and LoadIcons read.
        GameLogo = (GameObject)Resources.Load(resourcepath+"GameLogo");
        Back_MainMenuButtonHolder = (GameObject)Resources.Load(resourcepath + "Back_MainMenuButtonHolder");

        CheckObject(GameLogo, "GameLogo");
        CheckObject(Back_MainMenuButtonHolder, "Back_MainMenuButtonHolder");
    }

    private void LoadBackgrounds()
    {
        string resourcepath = "2DToolkitResources/Backgrounds/";

        Back_MainMenu = (GameObject)Resources.Load(resourcepath + "Back_MainMenu");
        Back_Store = (GameObject)Resources.Load(resourcepath + "Back_Store");

        CheckObject(Back_MainMenu, "Back_MainMenu");
        CheckObject(Back_Store, "Back_Store");
    }

    /// <summary>
    /// Unity's bool conversion on UnityEngine.Object is false for null and for destroyed objects. A
    /// failed load therefore prints Name followed by " : Not Loaded" through MonoBehaviour.print,
    /// which writes to the Unity console. Nothing is thrown, so callers must still cope with null
    /// fields.
    /// </summary>
    public static void CheckObject(GameObject obj, string Name)
    {
        if (!obj)
        {
            print(Name+" : Not Loaded");
        }
    }

    /// <summary>
    /// Same test and message as CheckObject, for AudioClip.
    /// </summary>
    public static void CheckAudioClip(AudioClip obj, string Name)
    {
        if (!obj)
        {
            print(Name + " : Not Loaded");
        }
    }

    /// <summary>
    /// Same test and message, for Texture here and for GUISkin below. Both are static, so they need
    /// no instance.
    /// </summary>
    public static void CheckTexture(Texture obj, string Name)
    {
        if (!obj)
        {
            print(Name + " : Not Loaded");
        }
    }

    public static void CheckGUISkins(GUISkin obj, string Name)
    {
        if (!obj)
        {
            print(Name + " : Not Loaded");
        }
    }
}
