/*
 * Drives one item card in an inventory list: it keeps the item's data and references to the card's
 * UI parts, and answers that card's sell and select buttons. Selling only opens the shared sell
 * panel in its confirm state and copies this item's price, type, ID, owned count and sprite into
 * fields on GM.gm.im. Selecting first resets every card in the grid that matches this item's type,
 * then marks this card as chosen and saves its ID under a key built from the type.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;
using DG.Tweening;
using UnityEngine.Networking;

public class ItemAttributes : MonoBehaviour
{
    /// <summary>
    /// Count of this item owned; it is copied into the shared sell state when selling starts.
    /// </summary>
    public int noOfOwnedItem;
    /// <summary>
    /// Chooses which grid gets reset on select ("A", "B" or "C"; any other value uses grid A) and
    /// forms part of the saved selection key.
    /// </summary>
    public string type;
    public int ID;

    public Text name;
    public Text desc;
    public Image image;
    public int rarity;
    public Text textRarity;

    /// <summary>
    /// Sell value copied into the shared sell state and shown with an "x" in front, so 40 is
    /// displayed as "x40".
    /// </summary>
    public int price;
    public Text skill1_bonus;
    public Text skill2_bonus;
    public Text skill3_bonus;
    public Text skill4_bonus;
    public Text skill5_bonus;
    public Text skill6_bonus;
    
    public GameObject skill1_icon, skill2_icon, skill3_icon, skill4_icon, skill5_icon, skill6_icon;

    public Text selectText;
    public GameObject selectCheckmark;

    public GameObject badgeNoOfItems;
    public Text noOfItems;

    /// <summary>
    /// The sell button and its parts are dimmed and locked while this card is selected, and
    /// restored when another card in the same grid is selected.
    /// </summary>
    public GameObject buttonSell;
    public Text textSellPrice;
    public Image buttonSellBg;
    public Text buttonSellText;
    public Image buttonSellGem;
    
    public GameObject dotItemNotification;

    /// <summary>
    /// Opens the panel with Yes and No shown and Done hidden; nothing is sold here, the later
    /// confirm step works from the values stored below.
    /// </summary>
    public void OnSellItemButtonClick()
    {
        GM.gm.sm.PlayClickSoundOnClick();

        GM.gm.sm.panelSellItem.SetActive(true);

        GM.gm.im.sell_buttonYes.SetActive(true);
        GM.gm.im.sell_buttonNo.SetActive(true);
        GM.gm.im.sell_buttonDone.SetActive(false);

        GM.gm.sm.SetHearthsOnAllPanels();
        GM.gm.sm.SetGemsOnAllPanels();

        // The label is built from the stored value rather than from price directly, so both always
        // match.
        GM.gm.im.sell_sellPrice = price;
        GM.gm.im.sell_textSellValue.text = "x" + GM.gm.im.sell_sellPrice.ToString();
        GM.gm.im.itemType = type;
        GM.gm.im.itemID = ID;
        GM.gm.im.noOfItem = noOfOwnedItem;
        GM.gm.im.sell_imageSellItem.sprite = image.sprite;
    }

    /// <summary>
    /// Keeps at most one card per grid shown as selected; the reset loops must run before this card
    /// is marked, because this card is also a child of its grid.
    /// </summary>
    public void OnSelectItemClick()
    {
        GM.gm.sm.PlayClickSoundOnClick();

        switch (type)
        {
            case "A":
                foreach (Transform child in GM.gm.im.gridItemA.transform)
                {
                    // Children without this component, such as layout or decoration objects, are
                    // skipped.
                    if (child.GetComponent<ItemAttributes>() != null)
                    {
                        child.GetComponent<ItemAttributes>().selectText.text = "SELECT";
                        child.GetComponent<ItemAttributes>().selectCheckmark.SetActive(false);

                        child.GetComponent<ItemAttributes>().buttonSell.GetComponent<Button>().interactable = true;
                        child.GetComponent<ItemAttributes>().buttonSellBg.color = new Color32(255, 255, 255, 255);
                        child.GetComponent<ItemAttributes>().buttonSellText.color = new Color32(252, 213, 151, 255);
                        child.GetComponent<ItemAttributes>().buttonSellGem.color = new Color32(255, 255, 255, 255);
                    }
                }
                break;
            case "B":
                foreach (Transform child in GM.gm.im.gridItemB.transform)
                {
                    if (child.GetComponent<ItemAttributes>() != null)
                    {
                        child.GetComponent<ItemAttributes>().selectText.text = "SELECT";
                        child.GetComponent<ItemAttributes>().selectCheckmark.SetActive(false);

                        child.GetComponent<ItemAttributes>().buttonSell.GetComponent<Button>().interactable = true;
                        child.GetComponent<ItemAttributes>().buttonSellBg.color = new Color32(255, 255, 255, 255);
                        child.GetComponent<ItemAttributes>().buttonSellText.color = new Color32(252, 213, 151, 255);
                        child.GetComponent<ItemAttributes>().buttonSellGem.color = new Color32(255, 255, 255, 255);
                    }
                }
                break;
            case "C":
                foreach (Transform child in GM.gm.im.gridItemC.transform)
                {
                    if (child.GetComponent<ItemAttributes>() != null)
                    {
                        child.GetComponent<ItemAttributes>().selectText.text = "SELECT";
                        child.GetComponent<ItemAttributes>().selectCheckmark.SetActive(false);

                        child.GetComponent<ItemAttributes>().buttonSell.GetComponent<Button>().interactable = true;
                        child.GetComponent<ItemAttributes>().buttonSellBg.color = new Color32(255, 255, 255, 255);
                        child.GetComponent<ItemAttributes>().buttonSellText.color = new Color32(252, 213, 151, 255);
                        child.GetComponent<ItemAttributes>().buttonSellGem.color = new Color32(255, 255, 255, 255);
                    }
                }
                break;
            // Unknown types reset grid A, so a card of such a type in another grid would leave the
            // old selection still showing there.
            default:
                foreach (Transform child in GM.gm.im.gridItemA.transform)
                {
                    if (child.GetComponent<ItemAttributes>() != null)
                    {
                        child.GetComponent<ItemAttributes>().selectText.text = "SELECT";
                        child.GetComponent<ItemAttributes>().selectCheckmark.SetActive(false);

                        child.GetComponent<ItemAttributes>().buttonSell.GetComponent<Button>().interactable = true;
                        child.GetComponent<ItemAttributes>().buttonSellBg.color = new Color32(255, 255, 255, 255);
                        child.GetComponent<ItemAttributes>().buttonSellText.color = new Color32(252, 213, 151, 255);
                        child.GetComponent<ItemAttributes>().buttonSellGem.color = new Color32(255, 255, 255, 255);
                    }
                }
                break;
        }

        gameObject.GetComponent<ItemAttributes>().selectText.text = "SELECTED";
        gameObject.GetComponent<ItemAttributes>().selectCheckmark.SetActive(true);

        // The selected card cannot be sold; alpha 100 out of 255 greys out its button.
        gameObject.GetComponent<ItemAttributes>().buttonSell.GetComponent<Button>().interactable = false;
        gameObject.GetComponent<ItemAttributes>().buttonSellBg.color = new Color32(255, 255, 255, 100);
        gameObject.GetComponent<ItemAttributes>().buttonSellText.color = new Color32(252, 213, 151, 100);
        gameObject.GetComponent<ItemAttributes>().buttonSellGem.color = new Color32(255, 255, 255, 100);

        // Stores the ID under a per-type key, for example type "B" with ID 7 saves 7 under
        // "SELECTED_B_ID", so each type keeps one saved choice; Save writes it out at once.
        PlayerPrefs.SetInt("SELECTED_" + type + "_ID", ID);
        PlayerPrefs.Save();

        Debug.Log("selected item type: " + type + ", ID:" + ID);
    }
}
