/*
 * Runs a shop screen for eight avatars. It shows which avatars are owned and which is chosen,
 * spends gems to buy avatars 2 to 8, and swaps the avatar shown in certain stories. Ownership and
 * the current choice are kept in PlayerPrefs under PURCHASED_AVATAR1 to PURCHASED_AVATAR8 and
 * SELECTED_AVATAR, and each refresh reads those keys back instead of trusting the panel's own
 * state. Opening the shop refreshes the currency labels and then runs CheckWhichAvatarIsBought and
 * CheckWhichAvatarIsSelected to rebuild the buttons and checkmarks. A select click redraws the
 * marks, saves the choice and calls ChangeGameAvatars. A buy click compares GM.gm.cm._currentGems
 * with the price, charges it, stores the purchase, and then reuses the matching select handler
 * before rebuilding the panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// As a MonoBehaviour it must sit on a GameObject. Every public reference below is used without a
/// null check, so each one must be assigned before the handler that touches it runs.
/// </summary>
public class AvatarManager : MonoBehaviour
{
    /// <summary>
    /// panelAvatarShop is the panel that the open and close handlers activate and deactivate.
    /// </summary>
    public GameObject panelAvatarShop, buttonAvatarShop;
    /// <summary>
    /// Gem prices, numbered by avatar. avatar2Cost to avatar8Cost supply both the text on the buy
    /// buttons and the amount each buy handler checks and charges.
    /// </summary>
    public int avatar1Cost, avatar2Cost, avatar3Cost, avatar4Cost, avatar5Cost, avatar6Cost, avatar7Cost, avatar8Cost;
    /// <summary>
    /// Avatar 1 has no buy button or price label. Its purchase key reads as owned unless some other
    /// value has been stored.
    /// </summary>
    public GameObject purchasedCheckA1, selectButtonA1, selectCheckmarkA1;
    public Text selectTextA1;
    /// <summary>
    /// Avatars 2 to 8 each have the same set: owned mark, buy button, select button, selection
    /// checkmark, price text and select-state text. The number in each field name must match the
    /// avatar number used in the PlayerPrefs keys and in ChangeGameAvatars.
    /// </summary>
    public GameObject purchasedCheckA2, buyButtonA2, selectButtonA2, selectCheckmarkA2;
    public Text buyCostA2;    
    public Text selectTextA2;
    public GameObject purchasedCheckA3, buyButtonA3, selectButtonA3, selectCheckmarkA3;
    public Text buyCostA3;
    public Text selectTextA3;
    public GameObject purchasedCheckA4, buyButtonA4, selectButtonA4, selectCheckmarkA4;
    public Text buyCostA4;
    public Text selectTextA4;
    public GameObject purchasedCheckA5, buyButtonA5, selectButtonA5, selectCheckmarkA5;
    public Text buyCostA5;
    public Text selectTextA5;
    public GameObject purchasedCheckA6, buyButtonA6, selectButtonA6, selectCheckmarkA6;
    public Text buyCostA6;
    public Text selectTextA6;
    public GameObject purchasedCheckA7, buyButtonA7, selectButtonA7, selectCheckmarkA7;
    public Text buyCostA7;
    public Text selectTextA7;
    public GameObject purchasedCheckA8, buyButtonA8, selectButtonA8, selectCheckmarkA8;
    public Text buyCostA8;
    public Text selectTextA8;
    /// <summary>
    /// Mirror of the SELECTED_AVATAR pref, normally 1 to 8. Awake, CheckWhichAvatarIsSelected and
    /// ChangeGameAvatars all reload it from PlayerPrefs, so setting this field from outside does
    /// not change what those methods show.
    /// </summary>
    public int selectedAvatar;
    /// <summary>
    /// Overlay that OnAvatarTutorialClick hides.
    /// </summary>
    public GameObject avatarTutorial;
    public int tutorialAvatarShown;
    
    
    /// <summary>
    /// Loads the stored choice when the object wakes. On a first run with no saved key, the choice
    /// is avatar 1.
    /// </summary>
    public void Awake()
    {
        selectedAvatar = PlayerPrefs.GetInt("SELECTED_AVATAR", 1);
    }

    /// <summary>
    /// Stores AVATAR_TUTORIAL as 2 and saves it at once, so the flag is on disk even if the game is
    /// not closed normally, then hides the overlay.
    /// </summary>
    public void OnAvatarTutorialClick()
    {
        PlayerPrefs.SetInt("AVATAR_TUTORIAL", 2);
        PlayerPrefs.Save();
        avatarTutorial.SetActive(false);
    }

    /// <summary>
    /// The panel is activated first and the heart and gem labels are refreshed. Only then are the
    /// ownership and selection marks rebuilt from PlayerPrefs, so the panel shows the stored state
    /// rather than whatever it held on the last visit.
    /// </summary>
    public void OnAvatarShopOpenClick()
    {
        GM.gm.sm.PlayClickSoundOnClick();
        panelAvatarShop.SetActive(true);
        GM.gm.sm.SetHearthsOnAllPanels();
        GM.gm.sm.SetGemsOnAllPanels();
        CheckWhichAvatarIsBought();
        CheckWhichAvatarIsSelected();
    }

    /// <summary>
    /// This only hides the panel. Nothing is saved here, because the select handlers save when they
    /// run, and the buy handlers reach that save through them.
    /// </summary>
    public void OnAvatarShopCloseClick()
    {
        GM.gm.sm.PlayClickSoundOnClick();
        panelAvatarShop.SetActive(false);
    }
    
    
    /// <summary>
    /// Rebuilds the ownership controls from PlayerPrefs. A key holding 2 means owned; any other
    /// value means not owned. Owned shows the select button and owned mark and hides the buy
    /// button; not owned does the reverse and writes the price. Example: if PURCHASED_AVATAR3 was
    /// never set, GetInt returns the default 1, so avatar 3 shows its buy button labelled with
    /// avatar3Cost, which reads "300" for a cost of 300.
    /// </summary>
    public void CheckWhichAvatarIsBought()
    {
        //Avatar 1
        if (PlayerPrefs.GetInt("PURCHASED_AVATAR1", 2) == 2)
        {
            // The default of 2 makes avatar 1 owned from the start. Storing any other value in
            // PURCHASED_AVATAR1 hides its select button, and avatar 1 has no buy button to show
            // instead.
            selectButtonA1.SetActive(true);
            purchasedCheckA1.SetActive(true);
        }
        else
        {
            selectButtonA1.SetActive(false);
            purchasedCheckA1.SetActive(false);
        }
        //Avatar 2
        if (PlayerPrefs.GetInt("PURCHASED_AVATAR2", 1) == 2)
        {
            // From avatar 2 on, the default is 1, so an avatar that was never bought lands in the
            // else branch.
            selectButtonA2.SetActive(true);
            purchasedCheckA2.SetActive(true);
            buyButtonA2.SetActive(false);
        }
        else
        {
            selectButtonA2.SetActive(false);
            purchasedCheckA2.SetActive(false);
            buyButtonA2.SetActive(true);
            // The price text is written only in the unowned branch. In the owned branch it is left
            // as it was.
            buyCostA2.text = avatar2Cost.ToString();
        }
        //Avatar 3
        if (PlayerPrefs.GetInt("PURCHASED_AVATAR3", 1) == 2)
        {
            selectButtonA3.SetActive(true);
            purchasedCheckA3.SetActive(true);
            buyButtonA3.SetActive(false);
        }
        else
        {
            selectButtonA3.SetActive(false);
            purchasedCheckA3.SetActive(false);
            buyButtonA3.SetActive(true);
            // The same rule holds for avatar 3 and for each block below it. Only the key number,
            // the controls and the cost field change.
            buyCostA3.text = avatar3Cost.ToString();
        }
        //Avatar 4
        if (PlayerPrefs.GetInt("PURCHASED_AVATAR4", 1) == 2)
        {
            selectButtonA4.SetActive(true);
            purchasedCheckA4.SetActive(true);
            buyButtonA4.SetActive(false);
        }
        else
        {
            selectButtonA4.SetActive(false);
            purchasedCheckA4.SetActive(false);
            buyButtonA4.SetActive(true);
            buyCostA4.text = avatar4Cost.ToString();
        }
        //Avatar 5
        if (PlayerPrefs.GetInt("PURCHASED_AVATAR5", 1) == 2)
        {
            selectButtonA5.SetActive(true);
            purchasedCheckA5.SetActive(true);
            buyButtonA5.SetActive(false);
        }
        else
        {
            selectButtonA5.SetActive(false);
            purchasedCheckA5.SetActive(false);
            buyButtonA5.SetActive(true);
            buyCostA5.text = avatar5Cost.ToString();
        }
        // Avatar 6
        if (PlayerPrefs.GetInt("PURCHASED_AVATAR6", 1) == 2)
        {
            selectButtonA6.SetActive(true);
            purchasedCheckA6.SetActive(true);
            buyButtonA6.SetActive(false);
        }
        else
        {
            selectButtonA6.SetActive(false);
            purchasedCheckA6.SetActive(false);
            buyButtonA6.SetActive(true);
            buyCostA6.text = avatar6Cost.ToString();
        }
        // Avatar 7
        if (PlayerPrefs.GetInt("PURCHASED_AVATAR7", 1) == 2)
        {
            selectButtonA7.SetActive(true);
            purchasedCheckA7.SetActive(true);
            buyButtonA7.SetActive(false);
        }
        else
        {
            selectButtonA7.SetActive(false);
            purchasedCheckA7.SetActive(false);
            buyButtonA7.SetActive(true);
            buyCostA7.text = avatar7Cost.ToString();
        }
        // Avatar 8
        if (PlayerPrefs.GetInt("PURCHASED_AVATAR8", 1) == 2)
        {
            // The last block. Adding a ninth avatar needs a new key and new fields, a block here,
            // a case in CheckWhichAvatarIsSelected, a select handler, a buy handler and a case in
            // ChangeGameAvatars.
            selectButtonA8.SetActive(true);
            purchasedCheckA8.SetActive(true);
            buyButtonA8.SetActive(false);
        }
        else
        {
            selectButtonA8.SetActive(false);
            purchasedCheckA8.SetActive(false);
            buyButtonA8.SetActive(true);
            buyCostA8.text = avatar8Cost.ToString();
        }
    }
    
    
    /// <summary>
    /// Clears every checkmark and resets every label to "SELECT", then marks only the stored
    /// choice, so exactly one avatar reads "SELECTED" after the call. Ownership is not consulted:
    /// whatever number is stored gets the mark.
    /// </summary>
    public void CheckWhichAvatarIsSelected()
    {
        // Refreshes the field from the pref. For an out-of-range value such as 9, the field keeps
        // 9 even though the default case below marks avatar 1.
        selectedAvatar = PlayerPrefs.GetInt("SELECTED_AVATAR", 1);
        selectCheckmarkA1.SetActive(false);
        selectTextA1.text = "SELECT";
        selectCheckmarkA2.SetActive(false);
        selectTextA2.text = "SELECT";
        selectCheckmarkA3.SetActive(false);
        selectTextA3.text = "SELECT";
        selectCheckmarkA4.SetActive(false);
        selectTextA4.text = "SELECT";
        selectCheckmarkA5.SetActive(false);
        selectTextA5.text = "SELECT";
        selectCheckmarkA6.SetActive(false);
        selectTextA6.text = "SELECT";
        selectCheckmarkA7.SetActive(false);
        selectTextA7.text = "SELECT";
        selectCheckmarkA8.SetActive(false);
        selectTextA8.text = "SELECT";
        // All eight were cleared above, so each case only has to turn one avatar on. The result
        // does not depend on what was marked before.
        switch (selectedAvatar)
        {
            case 1:
                selectCheckmarkA1.SetActive(true);
                selectTextA1.text = "SELECTED";
                break;
            case 2:
                selectCheckmarkA2.SetActive(true);
                selectTextA2.text = "SELECTED";
                break;
            case 3:
                selectCheckmarkA3.SetActive(true);
                selectTextA3.text = "SELECTED";
                break;
            case 4:
                selectCheckmarkA4.SetActive(true);
                selectTextA4.text = "SELECTED";
                break;
            case 5:
                selectCheckmarkA5.SetActive(true);
                selectTextA5.text = "SELECTED";
                break;
            case 6:
                selectCheckmarkA6.SetActive(true);
                selectTextA6.text = "SELECTED";
                break;
            case 7:
                selectCheckmarkA7.SetActive(true);
                selectTextA7.text = "SELECTED";
                break;
            case 8:
                selectCheckmarkA8.SetActive(true);
                selectTextA8.text = "SELECTED";
                break;
            // Any value outside 1 to 8, for example 0, shows avatar 1 as chosen without rewriting
            // the pref. This matches the default case in ChangeGameAvatars.
            default:
                selectCheckmarkA1.SetActive(true);
                selectTextA1.text = "SELECTED";
                break;
        }
    }
    
    /// <summary>
    /// Each select handler sets the marks by hand instead of calling CheckWhichAvatarIsSelected:
    /// its own checkmark on with "SELECTED", the other seven off with "SELECT". The two paths draw
    /// the same result and must be kept in step if the labels change.
    /// </summary>
    public void OnSelectAvatar1Click()
    {
        GM.gm.sm.PlayClickSoundOnClick();
        selectCheckmarkA1.SetActive(true);
        selectTextA1.text = "SELECTED";
        selectCheckmarkA2.SetActive(false);
        selectTextA2.text = "SELECT";
        selectCheckmarkA3.SetActive(false);
        selectTextA3.text = "SELECT";
        selectCheckmarkA4.SetActive(false);
        selectTextA4.text = "SELECT";
        selectCheckmarkA5.SetActive(false);
        selectTextA5.text = "SELECT";
        selectCheckmarkA6.SetActive(false);
        selectTextA6.text = "SELECT";
        selectCheckmarkA7.SetActive(false);
        selectTextA7.text = "SELECT";
        selectCheckmarkA8.SetActive(false);
        selectTextA8.text = "SELECT";
        // The field, the pref and the disk copy are updated in that order. ChangeGameAvatars reads
        // SELECTED_AVATAR back from PlayerPrefs, so SetInt has to run before it, or the previous
        // avatar would be applied.
        selectedAvatar = 1;
        PlayerPrefs.SetInt("SELECTED_AVATAR", 1);
        // Save writes every pending PlayerPrefs change. This is also how the purchase flag set by
        // a buy handler reaches disk.
        PlayerPrefs.Save();
        ChangeGameAvatars();
    }
    /// <summary>
    /// Same steps as OnSelectAvatar1Click, for avatar 2. OnBuyAvatar2Click also calls it right
    /// after recording the purchase.
    /// </summary>
    public void OnSelectAvatar2Click()
    {
        GM.gm.sm.PlayClickSoundOnClick();
        selectCheckmarkA2.SetActive(true);
        selectTextA2.text = "SELECTED";
        selectCheckmarkA1.SetActive(false);
        selectTextA1.text = "SELECT";
        selectCheckmarkA3.SetActive(false);
        selectTextA3.text = "SELECT";
        selectCheckmarkA4.SetActive(false);
        selectTextA4.text = "SELECT";
        selectCheckmarkA5.SetActive(false);
        selectTextA5.text = "SELECT";
        selectCheckmarkA6.SetActive(false);
        selectTextA6.text = "SELECT";
        selectCheckmarkA7.SetActive(false);
        selectTextA7.text = "SELECT";
        selectCheckmarkA8.SetActive(false);
        selectTextA8.text = "SELECT";
        selectedAvatar = 2;
        PlayerPrefs.SetInt("SELECTED_AVATAR", 2);
        PlayerPrefs.Save();
        ChangeGameAvatars();
    }
    /// <summary>
    /// Same steps for avatar 3, also reached from OnBuyAvatar3Click. The other labels are cleared
    /// in a different order, but the end state is the same.
    /// </summary>
    public void OnSelectAvatar3Click()
    {
        GM.gm.sm.PlayClickSoundOnClick();
        selectCheckmarkA3.SetActive(true);
        selectTextA3.text = "SELECTED";
        selectCheckmarkA2.SetActive(false);
        selectTextA2.text = "SELECT";
        selectCheckmarkA1.SetActive(false);
        selectTextA1.text = "SELECT";
        selectCheckmarkA4.SetActive(false);
        selectTextA4.text = "SELECT";
        selectCheckmarkA5.SetActive(false);
        selectTextA5.text = "SELECT";
        selectCheckmarkA6.SetActive(false);
        selectTextA6.text = "SELECT";
        selectCheckmarkA7.SetActive(false);
        selectTextA7.text = "SELECT";
        selectCheckmarkA8.SetActive(false);
        selectTextA8.text = "SELECT";
        selectedAvatar = 3;
        PlayerPrefs.SetInt("SELECTED_AVATAR", 3);
        PlayerPrefs.Save();
        ChangeGameAvatars();
    }
    /// <summary>
    /// Same steps for avatar 4, also reached from OnBuyAvatar4Click.
    /// </summary>
    public void OnSelectAvatar4Click()
    {
        GM.gm.sm.PlayClickSoundOnClick();
        selectCheckmarkA4.SetActive(true);
        selectTextA4.text = "SELECTED";
        selectCheckmarkA2.SetActive(false);
        selectTextA2.text = "SELECT";
        selectCheckmarkA3.SetActive(false);
        selectTextA3.text = "SELECT";
        selectCheckmarkA1.SetActive(false);
        selectTextA1.text = "SELECT";
        selectCheckmarkA5.SetActive(false);
        selectTextA5.text = "SELECT";
        selectCheckmarkA6.SetActive(false);
        selectTextA6.text = "SELECT";
        selectCheckmarkA7.SetActive(false);
        selectTextA7.text = "SELECT";
        selectCheckmarkA8.SetActive(false);
        selectTextA8.text = "SELECT";
        selectedAvatar = 4;
        PlayerPrefs.SetInt("SELECTED_AVATAR", 4);
        PlayerPrefs.Save();
        ChangeGameAvatars();
    }
    /// <summary>
    /// Same steps for avatar 5, also reached from OnBuyAvatar5Click.
    /// </summary>
    public void OnSelectAvatar5Click()
    {
        GM.gm.sm.PlayClickSoundOnClick();
        selectCheckmarkA5.SetActive(true);
        selectTextA5.text = "SELECTED";
        selectCheckmarkA2.SetActive(false);
        selectTextA2.text = "SELECT";
        selectCheckmarkA3.SetActive(false);
        selectTextA3.text = "SELECT";
        selectCheckmarkA4.SetActive(false);
        selectTextA4.text = "SELECT";
        selectCheckmarkA1.SetActive(false);
        selectTextA1.text = "SELECT";
        selectCheckmarkA6.SetActive(false);
        selectTextA6.text = "SELECT";
        selectCheckmarkA7.SetActive(false);
        selectTextA7.text = "SELECT";
        selectCheckmarkA8.SetActive(false);
        selectTextA8.text = "SELECT";
        selectedAvatar = 5;
        PlayerPrefs.SetInt("SELECTED_AVATAR", 5);
        PlayerPrefs.Save();
        ChangeGameAvatars();
    }
    
    /// <summary>
    /// Same steps for avatar 6, also reached from OnBuyAvatar6Click.
    /// </summary>
    public void OnSelectAvatar6Click()
    {
        GM.gm.sm.PlayClickSoundOnClick();
        selectCheckmarkA6.SetActive(true);
        selectTextA6.text = "SELECTED";
        selectCheckmarkA2.SetActive(false);
        selectTextA2.text = "SELECT";
        selectCheckmarkA3.SetActive(false);
        selectTextA3.text = "SELECT";
        selectCheckmarkA4.SetActive(false);
        selectTextA4.text = "SELECT";
        selectCheckmarkA5.SetActive(false);
        selectTextA5.text = "SELECT";
        selectCheckmarkA1.SetActive(false);
        selectTextA1.text = "SELECT";
        selectCheckmarkA7.SetActive(false);
        selectTextA7.text = "SELECT";
        selectCheckmarkA8.SetActive(false);
        selectTextA8.text = "SELECT";
        selectedAvatar = 6;
        PlayerPrefs.SetInt("SELECTED_AVATAR", 6);
        PlayerPrefs.Save();
        ChangeGameAvatars();
    }
    
    /// <summary>
    /// Here all eight are written in numeric order, with avatar 7 turned on in its slot. The end
    /// state matches the other handlers.
    /// </summary>
    public void OnSelectAvatar7Click()
    {
        GM.gm.sm.PlayClickSoundOnClick();
        selectCheckmarkA1.SetActive(false);
        selectTextA1.text = "SELECT";
        selectCheckmarkA2.SetActive(false);
        selectTextA2.text = "SELECT";
        selectCheckmarkA3.SetActive(false);
        selectTextA3.text = "SELECT";
        selectCheckmarkA4.SetActive(false);
        selectTextA4.text = "SELECT";
        selectCheckmarkA5.SetActive(false);
        selectTextA5.text = "SELECT";
        selectCheckmarkA6.SetActive(false);
        selectTextA6.text = "SELECT";
        selectCheckmarkA7.SetActive(true);
        selectTextA7.text = "SELECTED";
        selectCheckmarkA8.SetActive(false);
        selectTextA8.text = "SELECT";
        selectedAvatar = 7;
        PlayerPrefs.SetInt("SELECTED_AVATAR", 7);
        PlayerPrefs.Save();
        ChangeGameAvatars();
    }
    
    /// <summary>
    /// Same steps for avatar 8, also reached from OnBuyAvatar8Click.
    /// </summary>
    public void OnSelectAvatar8Click()
    {
        GM.gm.sm.PlayClickSoundOnClick();
        selectCheckmarkA1.SetActive(false);
        selectTextA1.text = "SELECT";
        selectCheckmarkA2.SetActive(false);
        selectTextA2.text = "SELECT";
        selectCheckmarkA3.SetActive(false);
        selectTextA3.text = "SELECT";
        selectCheckmarkA4.SetActive(false);
        selectTextA4.text = "SELECT";
        selectCheckmarkA5.SetActive(false);
        selectTextA5.text = "SELECT";
        selectCheckmarkA6.SetActive(false);
        selectTextA6.text = "SELECT";
        selectCheckmarkA7.SetActive(false);
        selectTextA7.text = "SELECT";
        selectCheckmarkA8.SetActive(true);
        selectTextA8.text = "SELECTED";
        // 8 is the highest number that CheckWhichAvatarIsSelected and ChangeGameAvatars give their
        // own case. A higher value would fall back to avatar 1 in both.
        selectedAvatar = 8;
        PlayerPrefs.SetInt("SELECTED_AVATAR", 8);
        PlayerPrefs.Save();
        ChangeGameAvatars();
    }


    /// <summary>
    /// Swaps the visible avatar on each active object tagged "Avatar", but only when GM.gm.storyID
    /// is one of the strings "1", "5", "6" or "7". In any other story the call does nothing,
    /// including when a select handler calls it. Each tagged object needs an
    /// AvatarObjectInstantiate component with A1 to A8 assigned. Otherwise GetComponent or the
    /// field returns null and the SetActive call throws.
    /// </summary>
    public void ChangeGameAvatars()
    {
        // storyID is compared as a string, so a value such as "01" does not match "1".
        if (GM.gm.storyID == "1" || GM.gm.storyID == "5" || GM.gm.storyID == "6" || GM.gm.storyID == "7")
        {
            // FindGameObjectsWithTag returns only active objects, so a tagged object that is
            // inactive at this moment keeps what it showed before. If nothing is found, the loop
            // does not run.
            GameObject[] avatarObj = GameObject.FindGameObjectsWithTag("Avatar");
            foreach (GameObject avatarObject in avatarObj)
            {
                // The pref is read again on every pass and gives the same value each time. When a
                // select handler is the caller, the value was stored just before.
                selectedAvatar = PlayerPrefs.GetInt("SELECTED_AVATAR", 1);
                // Each case turns exactly one of A1 to A8 on and the other seven off, so the
                // result does not depend on what was active before. Example: a stored 3 activates
                // A3 and deactivates A1, A2 and A4 to A8.
                switch (selectedAvatar)
                {
                    case 1:
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A1.SetActive(true);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A2.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A3.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A4.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A5.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A6.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A7.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A8.SetActive(false);
                        break;
                    case 2:
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A1.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A2.SetActive(true);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A3.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A4.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A5.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A6.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A7.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A8.SetActive(false);

                        break;
                    case 3:
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A1.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A2.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A3.SetActive(true);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A4.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A5.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A6.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A7.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A8.SetActive(false);

                        break;
                    case 4:
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A1.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A2.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A3.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A4.SetActive(true);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A5.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A6.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A7.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A8.SetActive(false);

                        break;
                    case 5:
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A1.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A2.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A3.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A4.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A5.SetActive(true);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A6.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A7.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A8.SetActive(false);

                        break;
                    case 6:
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A1.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A2.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A3.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A4.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A5.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A6.SetActive(true);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A7.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A8.SetActive(false);
                        break;
                    case 7:
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A1.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A2.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A3.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A4.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A5.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A6.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A7.SetActive(true);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A8.SetActive(false);
                        break;
                    case 8:
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A1.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A2.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A3.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A4.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A5.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A6.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A7.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A8.SetActive(true);
                        break;
                    // An out-of-range value activates A1, the same fallback that
                    // CheckWhichAvatarIsSelected uses for the panel.
                    default:
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A1.SetActive(true);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A2.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A3.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A4.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A5.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A6.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A7.SetActive(false);
                        avatarObject.gameObject.GetComponent<AvatarObjectInstantiate>().A8.SetActive(false);
                        break;
                }
            }
        }
    }


    /// <summary>
    /// Buy flow for avatar 2. It is repeated for avatars 3 to 8, with only the cost field, key,
    /// success object and select handler changed. The balance is compared after CheckCurrentGems
    /// has been called, and an equal amount passes: 200 gems against a cost of 200 goes through.
    /// </summary>
    public void OnBuyAvatar2Click()
    {
        GM.gm.sm.PlayClickSoundOnClick();
        GM.gm.cm.CheckCurrentGems();
        if (GM.gm.cm._currentGems >= avatar2Cost)
        {
            // The charge is passed as a negative amount in _addGems and applied by AddGems. For a
            // cost of 150, the value set is -150.
            GM.gm.cm._addGems = -avatar2Cost;
            GM.gm.cm.AddGems();
            // The purchase flag is set here but not saved. The PlayerPrefs.Save inside
            // OnSelectAvatar2Click, called a few steps later, writes it to disk along with the new
            // selection.
            PlayerPrefs.SetInt("PURCHASED_AVATAR2", 2);
            GM.gm.sm.SetHearthsOnAllPanels();
            GM.gm.sm.SetGemsOnAllPanels();
            // The shop's success view is opened, then successAvatar2 is turned on. The other
            // avatars' success objects are not touched here.
            GM.gm.shopm.OpenSuccessShop();
            GM.gm.shopm.successAvatar2.SetActive(true);
            // Selecting right after buying makes the new avatar the current one. In stories 1, 5,
            // 6 and 7 it also swaps the in-game avatar through ChangeGameAvatars.
            OnSelectAvatar2Click();
            // These labels read _currentHearths and _currentGems after AddGems has run.
            GM.gm.shopm.textNowPotion.text = GM.gm.cm._currentHearths.ToString();
            GM.gm.shopm.textNowGem.text = GM.gm.cm._currentGems.ToString();
            GM.gm.sm.SetGemsOnAllPanels();
            GM.gm.sm.SetHearthsOnAllPanels();
            // Rebuilding at the end reads the new flag, so avatar 2's buy button is hidden and its
            // select button and owned mark appear. The selection marks are redrawn from the pref
            // that was just saved.
            CheckWhichAvatarIsBought();
            CheckWhichAvatarIsSelected();
        }
        else
        {
            // On a shortfall, the missing amount is stored before the not-enough view opens.
            // Example: a cost of 120 with 45 gems gives a delta of 75. No gems are charged and no
            // pref changes on this path.
            GM.gm.shopm.delta = avatar2Cost - GM.gm.cm._currentGems;
            GM.gm.shopm.OpenNotEnoughShop();
        }
    }
    /// <summary>
    /// Same buy flow for avatar 3, charging avatar3Cost and ending in OnSelectAvatar3Click.
    /// </summary>
    public void OnBuyAvatar3Click()
    {
        GM.gm.sm.PlayClickSoundOnClick();
        GM.gm.cm.CheckCurrentGems();
        if (GM.gm.cm._currentGems >= avatar3Cost)
        {
            GM.gm.cm._addGems = -avatar3Cost;
            GM.gm.cm.AddGems();
            // As with avatar 2, this flag reaches disk through the Save in the select handler
            // called below.
            PlayerPrefs.SetInt("PURCHASED_AVATAR3", 2);
            GM.gm.sm.SetHearthsOnAllPanels();
            GM.gm.sm.SetGemsOnAllPanels();
            GM.gm.shopm.OpenSuccessShop();
            GM.gm.shopm.successAvatar3.SetActive(true);
            OnSelectAvatar3Click();
            GM.gm.shopm.textNowPotion.text = GM.gm.cm._currentHearths.ToString();
            GM.gm.shopm.textNowGem.text = GM.gm.cm._currentGems.ToString();
            GM.gm.sm.SetGemsOnAllPanels();
            GM.gm.sm.SetHearthsOnAllPanels();
            CheckWhichAvatarIsBought();
            CheckWhichAvatarIsSelected();
        }
        else
        {
            // Example: a cost of 300 with 280 gems stores a delta of 20.
            GM.gm.shopm.delta = avatar3Cost - GM.gm.cm._currentGems;
            GM.gm.shopm.OpenNotEnoughShop();
        }
    }
    /// <summary>
    /// Same buy flow for avatar 4, charging avatar4Cost.
    /// </summary>
    public void OnBuyAvatar4Click()
    {
        GM.gm.sm.PlayClickSoundOnClick();
        GM.gm.cm.CheckCurrentGems();
        if (GM.gm.cm._currentGems >= avatar4Cost)
        {
            GM.gm.cm._addGems = -avatar4Cost;
            GM.gm.cm.AddGems();
            // Stored as 2 because CheckWhichAvatarIsBought treats only 2 as owned.
            PlayerPrefs.SetInt("PURCHASED_AVATAR4", 2);
            GM.gm.sm.SetHearthsOnAllPanels();
            GM.gm.sm.SetGemsOnAllPanels();
            GM.gm.shopm.OpenSuccessShop();
            GM.gm.shopm.successAvatar4.SetActive(true);
            OnSelectAvatar4Click();
            GM.gm.shopm.textNowPotion.text = GM.gm.cm._currentHearths.ToString();
            GM.gm.shopm.textNowGem.text = GM.gm.cm._currentGems.ToString();
            GM.gm.sm.SetGemsOnAllPanels();
            GM.gm.sm.SetHearthsOnAllPanels();
            CheckWhichAvatarIsBought();
            CheckWhichAvatarIsSelected();
        }
        else
        {
            GM.gm.shopm.delta = avatar4Cost - GM.gm.cm._currentGems;
            GM.gm.shopm.OpenNotEnoughShop();
        }
    }
    /// <summary>
    /// Same buy flow for avatar 5, charging avatar5Cost.
    /// </summary>
    public void OnBuyAvatar5Click()
    {
        GM.gm.sm.PlayClickSoundOnClick();
        GM.gm.cm.CheckCurrentGems();
        if (GM.gm.cm._currentGems >= avatar5Cost)
        {
            GM.gm.cm._addGems = -avatar5Cost;
            GM.gm.cm.AddGems();
            PlayerPrefs.SetInt("PURCHASED_AVATAR5", 2);
            GM.gm.sm.SetHearthsOnAllPanels();
            GM.gm.sm.SetGemsOnAllPanels();
            GM.gm.shopm.OpenSuccessShop();
            GM.gm.shopm.successAvatar5.SetActive(true);
            // This call also saves PURCHASED_AVATAR5, which was set just above.
            OnSelectAvatar5Click();
            GM.gm.shopm.textNowPotion.text = GM.gm.cm._currentHearths.ToString();
            GM.gm.shopm.textNowGem.text = GM.gm.cm._currentGems.ToString();
            GM.gm.sm.SetGemsOnAllPanels();
            GM.gm.sm.SetHearthsOnAllPanels();
            CheckWhichAvatarIsBought();
            CheckWhichAvatarIsSelected();
        }
        else
        {
            GM.gm.shopm.delta = avatar5Cost - GM.gm.cm._currentGems;
            GM.gm.shopm.OpenNotEnoughShop();
        }
    }
    /// <summary>
    /// Same buy flow for avatar 6, charging avatar6Cost.
    /// </summary>
    public void OnBuyAvatar6Click()
    {
        GM.gm.sm.PlayClickSoundOnClick();
        GM.gm.cm.CheckCurrentGems();
        if (GM.gm.cm._currentGems >= avatar6Cost)
        {
            GM.gm.cm._addGems = -avatar6Cost;
            GM.gm.cm.AddGems();
            PlayerPrefs.SetInt("PURCHASED_AVATAR6", 2);
            GM.gm.sm.SetHearthsOnAllPanels();
            GM.gm.sm.SetGemsOnAllPanels();
            GM.gm.shopm.OpenSuccessShop();
            GM.gm.shopm.successAvatar6.SetActive(true);
            OnSelectAvatar6Click();
            GM.gm.shopm.textNowPotion.text = GM.gm.cm._currentHearths.ToString();
            GM.gm.shopm.textNowGem.text = GM.gm.cm._currentGems.ToString();
            GM.gm.sm.SetGemsOnAllPanels();
            GM.gm.sm.SetHearthsOnAllPanels();
            // Both rebuilds run after the select call, so the panel ends up in the stored state,
            // not in the hand-set marks of the select handler.
            CheckWhichAvatarIsBought();
            CheckWhichAvatarIsSelected();
        }
        else
        {
            GM.gm.shopm.delta = avatar6Cost - GM.gm.cm._currentGems;
            GM.gm.shopm.OpenNotEnoughShop();
        }
    }
    /// <summary>
    /// Same buy flow for avatar 7, charging avatar7Cost.
    /// </summary>
    public void OnBuyAvatar7Click()
    {
        GM.gm.sm.PlayClickSoundOnClick();
        GM.gm.cm.CheckCurrentGems();
        if (GM.gm.cm._currentGems >= avatar7Cost)
        {
            GM.gm.cm._addGems = -avatar7Cost;
            GM.gm.cm.AddGems();
            PlayerPrefs.SetInt("PURCHASED_AVATAR7", 2);
            GM.gm.sm.SetHearthsOnAllPanels();
            GM.gm.sm.SetGemsOnAllPanels();
            GM.gm.shopm.OpenSuccessShop();
            GM.gm.shopm.successAvatar7.SetActive(true);
            OnSelectAvatar7Click();
            GM.gm.shopm.textNowPotion.text = GM.gm.cm._currentHearths.ToString();
            GM.gm.shopm.textNowGem.text = GM.gm.cm._currentGems.ToString();
            GM.gm.sm.SetGemsOnAllPanels();
            GM.gm.sm.SetHearthsOnAllPanels();
            CheckWhichAvatarIsBought();
            CheckWhichAvatarIsSelected();
        }
        else
        {
            // The delta is positive whenever this branch runs, because the branch is taken only
            // when the balance is below the cost.
            GM.gm.shopm.delta = avatar7Cost - GM.gm.cm._currentGems;
            GM.gm.shopm.OpenNotEnoughShop();
        }
    }
    /// <summary>
    /// Same buy flow for avatar 8, the last one. A new purchasable avatar would need its own copy
    /// of this handler with its own cost, key, success object and select handler.
    /// </summary>
    public void OnBuyAvatar8Click()
    {
        GM.gm.sm.PlayClickSoundOnClick();
        GM.gm.cm.CheckCurrentGems();
        if (GM.gm.cm._currentGems >= avatar8Cost)
        {
            GM.gm.cm._addGems = -avatar8Cost;
            GM.gm.cm.AddGems();
            // Without the later Save in OnSelectAvatar8Click, this flag would stay only in memory
            // until PlayerPrefs is next saved.
            PlayerPrefs.SetInt("PURCHASED_AVATAR8", 2);
            GM.gm.sm.SetHearthsOnAllPanels();
            GM.gm.sm.SetGemsOnAllPanels();
            GM.gm.shopm.OpenSuccessShop();
            GM.gm.shopm.successAvatar8.SetActive(true);
            OnSelectAvatar8Click();
            GM.gm.shopm.textNowPotion.text = GM.gm.cm._currentHearths.ToString();
            GM.gm.shopm.textNowGem.text = GM.gm.cm._currentGems.ToString();
            GM.gm.sm.SetGemsOnAllPanels();
            GM.gm.sm.SetHearthsOnAllPanels();
            CheckWhichAvatarIsBought();
            CheckWhichAvatarIsSelected();
        }
        else
        {
            // Example: a cost of 500 with 0 gems stores a delta of 500.
            GM.gm.shopm.delta = avatar8Cost - GM.gm.cm._currentGems;
            GM.gm.shopm.OpenNotEnoughShop();
        }
    }
}
