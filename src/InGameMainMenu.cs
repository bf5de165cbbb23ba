/*
 * Runs the pause menu during play, with resume, restart and exit buttons. Initialise lays a static
 * top layer and three buttons with staggered delays, and keeps bActive false until a
 * "ButtonInitialised" broadcast. Resume and help unpause, hide TopLayerBox and start the button
 * exits. The first guarded "ButtonDestroyed" broadcast then calls Delete and ChangeToNextMenu,
 * which sends "MenuDestroyed" so InGameMenuSystem builds nextMenu. Restart spends a life when
 * needed, fades out and reloads the current scene after a delay. Exit resets timeScale, fades and
 * loads "Menu_Main". The Invoke targets are named by string, so RestartLevel and LoadMenu must
 * keep those names.
 */
using UnityEngine;
using System;
using NorlaNo;

public class InGameMainMenu : InGameMenu
{
    private QuadButton btnResume;
    private QuadButton btnRestart;
    private QuadButton btnExit;
    private QuadBase backMenu;

    /// <summary>
    /// Its start and end positions are both (-0.26, 0.03, -20), so it appears without moving.
    /// Destroy leaves it in place, and only Delete removes it.
    /// </summary>
    private QuadBase Quad_TopLayerA;

    #region Public Functions
    public override void Initialise()
    {
        bActive = false;
       
        //Create textures
        Quad_TopLayerA = UIManager.instance.CreateBaseObject(
                                                            TransitionType.Movement, 
                                                            MenuResources.Quad_TopLayerA, 
                                                            new Vector3(-0.26f, 0.03f, -20), 
                                                            new Vector3(-0.26f, 0.03f, -20), 
                                                            iTween.EaseType.easeOutQuart, 
                                                            GlobalVariables.transitionTime, 
                                                            0);
     
        //Create buttons
        btnResume = UIManager.instance.CreateScaleButton(
                                                    base.gameObject, 
                                                    TransitionType.Scale, 
                                                    MenuResources.btnSquareRounded,
                                                    new Vector3(0.5f, 0.50f, -21f),
                                                    0.0f, 
                                                    1.3f, 
                                                    string.Empty,
                                                    iTween.EaseType.easeOutQuart,
                                                    GlobalVariables.transitionTime,
                                                    0.0f);
        
        // Restart waits 0.2 and exit 0.4 after resume's 0, so the three scale in one after
        // another. Resume is centred at x 0.5 with 1.3, and the side buttons sit at x 0.25 and x
        // 0.75 with 1.0.
        btnRestart = UIManager.instance.CreateScaleButton(
                                                     base.gameObject,
                                                     TransitionType.Scale,
                                                     MenuResources.btnSquareRounded,
                                                     new Vector3(0.25f, 0.50f, -21f),
                                                     0.0f,
                                                     1.0f,
                                                     string.Empty,
                                                     iTween.EaseType.easeOutQuart,
                                                     GlobalVariables.transitionTime,
                                                     0.2f);
        
        btnExit = UIManager.instance.CreateScaleButton(
                                                   base.gameObject,
                                                   TransitionType.Scale,
                                                   MenuResources.btnSquareRounded,
                                                   new Vector3(0.75f, 0.50f, -21f),
                                                   0.0f,
                                                   1.0f,
                                                   string.Empty,
                                                   iTween.EaseType.easeOutQuart,
                                                   GlobalVariables.transitionTime,
                                                   0.4f);

        btnResume.ActivateIcon(IconType.Icon_Next);
        btnRestart.ActivateIcon(IconType.Icon_Restart);
        btnExit.ActivateIcon(IconType.Icon_StageSelect);

        // Resume's icon is scaled 0.7 against 0.5 for the others, in line with its larger 1.3
        // value.
        btnResume.SetIconScale(new Vector3(0.7f, 0.7f, 0.7f));
        btnRestart.SetIconScale(new Vector3(0.5f, 0.5f, 0.5f));
        btnExit.SetIconScale(new Vector3(0.5f, 0.5f, 0.5f));

        //Event Listener
        btnResume.AddEventListener("onResume");
        btnRestart.AddEventListener("onRestart");
        btnExit.AddEventListener("onExit");
    }

    public override void Destroy()
    {
        // Destroy runs only once the menu is active and InGameMenuSystem reports MainMenu as
        // current. Quad_TopLayerA gets no exit transition here.
        if (bActive && InGameMenuSystem.instance.currentMenu == EMenu.MainMenu)
        {
            btnResume.EaseType = iTween.EaseType.easeInQuart;
            btnRestart.EaseType = iTween.EaseType.easeInQuart;
            btnExit.EaseType = iTween.EaseType.easeInQuart;

            btnResume.Destroy();
            btnRestart.Destroy();
            btnExit.Destroy();
        }
    }

    public override void Delete()
    {
        // Clearing bActive first stops later ButtonDestroyed broadcasts from deleting again.
        bActive = false;
        GameObject.Destroy(Quad_TopLayerA.gameObject);
        GameObject.Destroy(btnResume.gameObject);
        GameObject.Destroy(btnRestart.gameObject);
        GameObject.Destroy(btnExit.gameObject);
    }

    public void onResume()
    {
        // Both branches unpause, hide TopLayerBox and close with nextMenu None, which
        // InGameMenuSystem.CreateMenu records as current without building a menu. A finished level
        // also schedules the summary menu.
        if (LevelBehaviors.bLevelFinished)
        {
            GlobalVariables.bGamePaused = false;
            TopLayerBox.instance.Hide();
            Destroy();
            nextMenu = EMenu.None;

            // The delay exceeds the buttons' transitionTime exit by 0.2, so the summary is
            // requested after the exits have had their full time.
            InGameGUIManager.instance.ShowSummaryMenu( GlobalVariables.transitionTime + 0.2f);
        }
        else
        {
            GlobalVariables.bGamePaused = false;
            TopLayerBox.instance.Hide();
            Destroy();
            nextMenu = EMenu.None;
        }
    }

    public void onRestart()
    {     
        Debug.Log(string.Format("Profile Level {0} : Cur level{1}", PlayerProfile.CurLevel.ToString(), GlobalVariables.curLevel.ToString()));
        // Restart is allowed with lives left, or when replaying a level below
        // PlayerProfile.CurLevel, which costs no life. Example: Lifes 0, CurLevel 7, curLevel 3
        // passes with no decrement, while Lifes 2, CurLevel 3, curLevel 3 passes and Lifes drops
        // to 1.
        if (PlayerProfile.Lifes > 0 || PlayerProfile.CurLevel > GlobalVariables.curLevel)
        {
            // LifeStartTime is stamped with the current UTC time whenever lives are at or above
            // MaxLifes, even when the replay case skips the decrement.
            if (PlayerProfile.Lifes >= PlayerProfile.MaxLifes)
            {
                PlayerProfile.LifeStartTime = System.DateTime.UtcNow.ToString();
            }
            if (PlayerProfile.CurLevel <= GlobalVariables.curLevel)
            {
                PlayerProfile.Lifes--;
            }
            FadeManager.instance.FadeTo(EFadeType.FadeToBlack, 0.5f);
            // The reload is invoked at 0.6 s, after the 0.5 s fade has had its time.
            Invoke("RestartLevel", 0.6f);
            // With AdUnion on, the "gamepause" ad is requested. Otherwise the "Game" interstitial,
            // cached in InGameMenuSystem.Start, is shown only if it is present.
            if (GlobalVariables.bAdUnionOn)
            {
                AdsManager.instance.ShowAds("gamepause");
            }
            else if (AdsManager.instance.HasCacheInterstitial("Game"))
            {
                AdsManager.instance.ShowAds("Game");
            }
        }
        else
        {
            // With no lives and no earlier level, only a message box is shown and nothing
            // restarts.
            MessageBox.Create(this.gameObject, Localisation.instance.GetText(MenuResources.Text_Sorry),
                Localisation.instance.GetText(MenuResources.Text_Message_LifeRunOut),
                MessageBoxType.OK_CANCEL, 2.0f);

            Debug.LogWarning("No More lives");
        }
    }

    public void onExit()
    {
        // timeScale is set back to 1 and bShowAds is raised before leaving. The menu scene loads
        // at 1.0 s, after the 0.5 s fade.
        Time.timeScale = 1;
        GlobalVariables.bShowAds = true;
        FadeManager.instance.FadeTo(EFadeType.FadeToBlack, 0.5f);
        Invoke("LoadMenu", 1.0f);
    }

    public void onHelp()
    {
        // Same steps as the unfinished-level branch of onResume.
        GlobalVariables.bGamePaused = false;
        TopLayerBox.instance.Hide();
        Destroy();
        nextMenu = EMenu.None;
    }

    private void OnEnable()
    {
        Messenger<bool>.AddListener("ButtonDestroyed", new Callback<bool>(OnButtonDestroyed));
        Messenger<bool>.AddListener("ButtonInitialised", new Callback<bool>(OnButtonInitialised));
    }

    private void OnDisable()
    {
        Messenger<bool>.RemoveListener("ButtonDestroyed", new Callback<bool>(OnButtonDestroyed));
        Messenger<bool>.RemoveListener("ButtonInitialised", new Callback<bool>(OnButtonInitialised));
    }

    public void OnButtonDestroyed(bool changed)
    {
        if (InGameMenuSystem.instance.currentMenu == EMenu.MainMenu && bActive)
        {
            Delete();
            ChangeToNextMenu(nextMenu);
        }
    }
    #endregion

    #region Private Functions
    private void LoadMenu()
    {
        GlobalVariables.bGamePaused = false;
        Application.LoadLevel("Menu_Main");
    }

    private void RestartLevel()
    {
        GlobalVariables.bGamePaused = false;
        // Reloads the scene by its loaded index, so the same level starts again with bGamePaused
        // cleared.
        Application.LoadLevel(Application.loadedLevel);
    }

    private void ShowAds(string adsName = "gamestart")
    {
        // Same rule as in onRestart: with AdUnion on the ad is always requested, otherwise only a
        // cached interstitial of that name is shown.
        if (GlobalVariables.bAdUnionOn)
        {
            AdsManager.instance.ShowAds(adsName);
        }
        else if (AdsManager.instance.HasCacheInterstitial(adsName))
        {
            AdsManager.instance.ShowAds(adsName);
        }
    }

#endregion

    public void OnButtonInitialised(bool changed)
    {
        bActive = true;
    }
}
