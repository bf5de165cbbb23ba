/*
 * Shows one group of level buttons on the level map, locked or unlocked by the player's progress.
 * Clicking the group button opens it: the level buttons are created the first time, then scaled in
 * one after another, and a "LevelGroupClicked" message is sent so the map can zoom in. The
 * zoom-out button scales the buttons away and sends "ZoomOutClicked". Up to four friend pictures
 * for the group are filled from CP_Utility.friendsProfileList, and they are filled again whenever
 * the friends' profiles finish loading. The pictures are hidden while the levels are open.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using NorlaNo;

public class LevelGroup : MyMonoBehaviors
{
    public int LevelGroupNum;
    public QuadButton btnGumballTower;
    public QuadButton btnZoomOut;
    public Transform[] spawnPoints;
    public GameObject Icon_Locked;
    public Transform FriendProfilesSpawnPoints;
    private QuadButton[] btnLevels;
    private GameObject[] friendProfiles;
    private bool bLocked = true;
    /// <summary>
    /// Each group covers this many consecutive level indices, so group g starts at level g * 5.
    /// </summary>
    private int numLevelsPerGroup = 5;
    private bool bShowed;
    private ArrayList btnList;
	
	protected override void InitialiseAwake ()
	{
        // Group 2 unlocks once PlayerProfile.CurLevel reaches 10. A locked group also has its
        // group button deactivated.
        if (LevelGroupNum * numLevelsPerGroup <= PlayerProfile.CurLevel)
        {
            bLocked = false;
            Icon_Locked.SetActive(false);
        }
        else
        {
            bLocked = true;
            Icon_Locked.SetActive(true);
            btnGumballTower.Deactivate();
        }

        btnList = new ArrayList();

        btnGumballTower.SetListenerObject(gameObject);
        btnZoomOut.SetListenerObject(gameObject);

        // The names passed here match this class's onZoomOut and onClicked methods.
        btnZoomOut.AddEventListener("onZoomOut");
        btnGumballTower.AddEventListener("onClicked");

        bShowed = false;
        // The zoom-out button starts almost invisible and only grows when the levels are shown.
        btnZoomOut.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);


        // Only sized here. The buttons are created by ShowLevels, so this must run before
        // ShowLevels.
        btnLevels = new QuadButton[spawnPoints.Length];

        InitialiseFriendPictures();
	}
    /// <summary>
    /// Hides every friend box, then fills the first four boxes in order from this group's entries.
    /// Any entries past the fourth are skipped.
    /// </summary>
    private void InitialiseFriendPictures()
    {
        int index = 0;
        friendProfiles = new GameObject[FriendProfilesSpawnPoints.childCount];
        foreach (Transform child in FriendProfilesSpawnPoints)
        {
            friendProfiles[index] = child.gameObject;
            friendProfiles[index].GetComponent<FriendInfoBox>().Hide();
            index++;
        }

        index = 0;
        if (CP_Utility.friendsProfileList != null)
        {
            foreach (var scoreData in CP_Utility.friendsProfileList[LevelGroupNum])
            {
                if (index < 4)
                {
                    friendProfiles[index].GetComponent<FriendInfoBox>().Initialise(scoreData.FacebookID, string.Empty, 0, 0);
                }
                index++;
            }
        }
    }

    protected void ShowLevels()
    {
        iTweenUtility.ScaleObjectTo(btnZoomOut.gameObject, new Vector3(0.5f, 0.5f, 0.5f), iTween.EaseType.spring, GlobalVariables.transitionTime);
        
        // Initialise if list is 0
        if (btnList.Count <= 0)
        {
            for (int i = 0; i < spawnPoints.Length; i++)
            {
                // Each spawned button gets level index group * 5 + i. For group 2, spawn point 0
                // gets level 10 and spawn point 3 gets level 13.
                btnLevels[i] = (Instantiate(MenuResources.btnStage, spawnPoints[i].position, Quaternion.identity) as GameObject).GetComponent<QuadButton>();
                btnLevels[i].GetComponent<StageButton>().Initialise((LevelGroupNum * numLevelsPerGroup) + i);
                // Adds the button to btnList, so later calls skip creation and reuse these
                // buttons.
                AttachToParent(spawnPoints[i], btnLevels[i]);
            }
        }
        StopAllAnimation();
        StartCoroutine(ShowButtons());
    }

    protected void HideLevels()
    {
        iTweenUtility.ScaleObjectTo(btnZoomOut.gameObject, new Vector3(0.01f, 0.01f, 0.01f), iTween.EaseType.spring, GlobalVariables.transitionTime);
        StartCoroutine(HideButtons());
    }

    /// <summary>
    /// The button is parented to its spawn point and starts almost invisible, so ShowButtons can
    /// scale it up from there.
    /// </summary>
    private void AttachToParent(Transform transform, QuadButton button)
    {
        button.transform.parent = transform;
        button.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        btnList.Add(button);
    }

    /// <summary>
    /// Hides the friend boxes while the levels are open. It then scales each level button to full
    /// size, 0.1 s apart, so they pop in one after another.
    /// </summary>
    IEnumerator ShowButtons()
    {
        int index = 0;

        foreach (Transform child in FriendProfilesSpawnPoints)
        {
            friendProfiles[index] = child.gameObject;
            friendProfiles[index].GetComponent<FriendInfoBox>().Hide();
            index++;
        }

        foreach (QuadButton btn in btnLevels)
        {
            iTweenUtility.ScaleObjectTo(btn.gameObject, new Vector3(1f, 1f, 1f), iTween.EaseType.spring, 0.5f);
            yield return new WaitForSeconds(0.1f);
        }
        bShowed = true;
    }

    /// <summary>
    /// Puts the friend pictures back before shrinking the buttons, in the same 0.1 s steps. bShowed
    /// only turns false after the last button has started to shrink.
    /// </summary>
    IEnumerator HideButtons()
    {
        int index = 0;
        foreach (Transform child in FriendProfilesSpawnPoints)
        {
            friendProfiles[index] = child.gameObject;
            friendProfiles[index].GetComponent<FriendInfoBox>().Hide();
            index++;
        }

        index = 0;
        if (CP_Utility.friendsProfileList != null)
        {
            foreach (var scoreData in CP_Utility.friendsProfileList[LevelGroupNum])
            {
                if (index < 4)
                {
                    friendProfiles[index].GetComponent<FriendInfoBox>().Initialise(scoreData.FacebookID, string.Empty, 0, 0);
                }
                index++;
            }
        }
        foreach (QuadButton btn in btnLevels)
        {
            iTweenUtility.ScaleObjectTo(btn.gameObject, new Vector3(0f, 0f, 0f), iTween.EaseType.spring, 0.5f);
            yield return new WaitForSeconds(0.1f);
        }
        bShowed = false;
    }

    public void onClicked()
    {
        print(string.Format("Group {0} Selected", LevelGroupNum));

        // The event is sent on every click, even when the group is already open.
        Messenger<Vector3>.Invoke("LevelGroupClicked", transform.position);
        // Show Levels
        if (!bShowed)
        {
            ShowLevels();
            // Set at once, not when ShowButtons finishes, so more clicks during the scale-in
            // animation do not start it again.
            bShowed = true;            
            GlobalVariables.lastLevelGroup = LevelGroupNum;
        }
    }

    void onZoomOut()
    {
        HideLevels();
        Messenger<Vector3>.Invoke("ZoomOutClicked", transform.position);
    }
	
    /// <summary>
    /// Listeners are added on enable and removed on disable, so a disabled group gets no messages
    /// or profile-loaded callbacks.
    /// </summary>
    void OnEnable()
    {
        Messenger<GameObject>.AddListener("ElementRollOver", OnElementRollOver);
        Messenger<GameObject>.AddListener("ElementRollOut", OnElementRollOut);
        CP_Utility.fbFriendsProfilesLoaded += fbFriendsProfilesLoaded;
    }
    void OnDisable()
    {
        Messenger<GameObject>.RemoveListener("ElementRollOver", OnElementRollOver);
        Messenger<GameObject>.RemoveListener("ElementRollOut", OnElementRollOut);
        CP_Utility.fbFriendsProfilesLoaded -= fbFriendsProfilesLoaded;
    }

    private void fbFriendsProfilesLoaded(string message)
    {
        InitialiseFriendPictures();
    }

    void OnElementRollOver(GameObject val)
    {
        // Only reacts to this group's own button while its levels are closed.
        if (val == btnGumballTower.gameObject && !bShowed)
        {
            print("Rollover");   
        }
    }

    void OnElementRollOut(GameObject val)
    {
        if (val == btnGumballTower.gameObject && !bShowed)
        {
            print("Rollout");
        }
    }
}
