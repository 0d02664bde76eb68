/*
 * Shows or hides the red notification dots in the navigation, profile and map, and keeps each
 * one's state in PlayerPrefs so it survives a restart. Each dot has its own key, where 2 means
 * shown and 1 means hidden. Start reads every key once and sets its dot to match. Each
 * SwitchOn/SwitchOff pair changes the dot right away, writes 2 or 1 and saves at once.
 * SwitchOnSpecificItemNotification is different: it only records a per-item flag and touches no
 * dot.
 */
using UnityEngine.Purchasing;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Stores;
using TalroDor.SpringPong;

public class InGameNotificationManager : MonoBehaviour
{
    public GameObject dotBottomNavSpin;
    public GameObject dotBottomNavProfile;
    public GameObject dotProfileItemA;
    public GameObject dotProfileItemB;
    public GameObject dotProfileItemC;
    public GameObject dotBottomNavStory;
    public GameObject dotMapHalloweenStory;
    public GameObject dotMapSantaStory;

    // Use this for initialization
    void Start ()
    {
        // Only a stored 2 shows a dot. A missing key falls back to 1, so a fresh install starts
        // with this dot hidden.
        if (PlayerPrefs.GetInt("NOTIFICATION_BOTTOM_SPIN", 1) == 2)
        {
            dotBottomNavSpin.SetActive(true);
        }
        else
        {
            dotBottomNavSpin.SetActive(false);
        }

        if (PlayerPrefs.GetInt("NOTIFICATION_BOTTOM_PROFILE", 1) == 2)
        {
            dotBottomNavProfile.SetActive(true);
        }
        else
        {
            dotBottomNavProfile.SetActive(false);
        }

        if (PlayerPrefs.GetInt("NOTIFICATION_PROFILE_ITEMA", 1) == 2)
        {
            dotProfileItemA.SetActive(true);
        }
        else
        {
            dotProfileItemA.SetActive(false);
        }

        if (PlayerPrefs.GetInt("NOTIFICATION_PROFILE_ITEMB", 1) == 2)
        {
            dotProfileItemB.SetActive(true);
        }
        else
        {
            dotProfileItemB.SetActive(false);
        }

        if (PlayerPrefs.GetInt("NOTIFICATION_PROFILE_ITEMC", 1) == 2)
        {
            dotProfileItemC.SetActive(true);
        }
        else
        {
            dotProfileItemC.SetActive(false);
        }

        // The story and map keys default to 3 instead of 1. Since only 2 counts as on, a missing
        // key still hides the dot. No method in this class writes 3, so a missing key and a
        // switched-off key behave the same.
        if (PlayerPrefs.GetInt("NOTIFICATION_BOTTOM_STORY", 3) == 2)
        {
            dotBottomNavStory.SetActive(true);
        }
        else
        {
            dotBottomNavStory.SetActive(false);
        }

        if (PlayerPrefs.GetInt("NOTIFICATION_MAP_HALLOWEEN_STORY", 3) == 2)
        {
            dotMapHalloweenStory.SetActive(true);
        }
        else
        {
            dotMapHalloweenStory.SetActive(false);
        }

        if (PlayerPrefs.GetInt("NOTIFICATION_MAP_SANTA_STORY", 3) == 2)
        {
            dotMapSantaStory.SetActive(true);
        }
        else
        {
            dotMapSantaStory.SetActive(false);
        }
    }

    /// <summary>
    /// The dot and the stored value change together, so the next Start shows the same state.
    /// PlayerPrefs.Save flushes to disk immediately, so the state is not lost if the app is killed
    /// before a normal quit.
    /// </summary>
    public void SwitchOnSpinNotification()
    {
        dotBottomNavSpin.SetActive(true);
        PlayerPrefs.SetInt("NOTIFICATION_BOTTOM_SPIN", 2);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Switching off writes 1 rather than deleting the key. A later GetInt therefore never falls
    /// back to its default.
    /// </summary>
    public void SwitchOffSpinNotification()
    {
        dotBottomNavSpin.SetActive(false);
        PlayerPrefs.SetInt("NOTIFICATION_BOTTOM_SPIN", 1);
        PlayerPrefs.Save();
    }

    public void SwitchOnProfileNotification()
    {
        dotBottomNavProfile.SetActive(true);
        PlayerPrefs.SetInt("NOTIFICATION_BOTTOM_PROFILE", 2);
        PlayerPrefs.Save();
    }

    public void SwitchOffProfileNotification()
    {
        dotBottomNavProfile.SetActive(false);
        PlayerPrefs.SetInt("NOTIFICATION_BOTTOM_PROFILE", 1);
        PlayerPrefs.Save();
    }

    public void SwitchOnItemANotification()
    {
        dotProfileItemA.SetActive(true);
        PlayerPrefs.SetInt("NOTIFICATION_PROFILE_ITEMA", 2);
        PlayerPrefs.Save();
    }

    public void SwitchOffItemANotification()
    {
        dotProfileItemA.SetActive(false);
        PlayerPrefs.SetInt("NOTIFICATION_PROFILE_ITEMA", 1);
        PlayerPrefs.Save();
    }

    public void SwitchOnItemBNotification()
    {
        dotProfileItemB.SetActive(true);
        PlayerPrefs.SetInt("NOTIFICATION_PROFILE_ITEMB", 2);
        PlayerPrefs.Save();
    }

    public void SwitchOffItemBNotification()
    {
        dotProfileItemB.SetActive(false);
        PlayerPrefs.SetInt("NOTIFICATION_PROFILE_ITEMB", 1);
        PlayerPrefs.Save();
    }

    public void SwitchOnItemCNotification()
    {
        dotProfileItemC.SetActive(true);
        PlayerPrefs.SetInt("NOTIFICATION_PROFILE_ITEMC", 2);
        PlayerPrefs.Save();
    }

    public void SwitchOffItemCNotification()
    {
        dotProfileItemC.SetActive(false);
        PlayerPrefs.SetInt("NOTIFICATION_PROFILE_ITEMC", 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The key name is built from GM.gm.im.itemID at the moment of the call, so itemID must already
    /// point at the wanted item. For example, itemID 12 stores NOTIFICATION_ITEM_ID_12 = 2. This
    /// class has no matching method that clears it.
    /// </summary>
    public void SwitchOnSpecificItemNotification()
    {
        PlayerPrefs.SetInt("NOTIFICATION_ITEM_ID_" + GM.gm.im.itemID.ToString(), 2);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The story dot uses the same 2/1 values as the others; only its unset default differs.
    /// </summary>
    public void SwitchOnBottomStoryNotification()
    {
        dotBottomNavStory.SetActive(true);
        PlayerPrefs.SetInt("NOTIFICATION_BOTTOM_STORY", 2);
        PlayerPrefs.Save();
    }

    public void SwitchOffBottomStoryNotification()
    {
        dotBottomNavStory.SetActive(false);
        PlayerPrefs.SetInt("NOTIFICATION_BOTTOM_STORY", 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The Halloween and Santa map dots each have their own key, so switching one leaves the other
    /// unchanged.
    /// </summary>
    public void SwitchOnMapHalloweenStoryNotification()
    {
        dotMapHalloweenStory.SetActive(true);
        PlayerPrefs.SetInt("NOTIFICATION_MAP_HALLOWEEN_STORY", 2);
        PlayerPrefs.Save();
    }

    public void SwitchOffMapHalloweenStoryNotification()
    {
        dotMapHalloweenStory.SetActive(false);
        PlayerPrefs.SetInt("NOTIFICATION_MAP_HALLOWEEN_STORY", 1);
        PlayerPrefs.Save();
    }

    public void SwitchOnMapSantaStoryNotification()
    {
        dotMapSantaStory.SetActive(true);
        PlayerPrefs.SetInt("NOTIFICATION_MAP_SANTA_STORY", 2);
        PlayerPrefs.Save();
    }

    public void SwitchOffMapSantaStoryNotification()
    {
        dotMapSantaStory.SetActive(false);
        PlayerPrefs.SetInt("NOTIFICATION_MAP_SANTA_STORY", 1);
        PlayerPrefs.Save();
    }
}
