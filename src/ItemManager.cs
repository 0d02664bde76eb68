/*
 * Keeps an inventory of three item types, A, B and C, in PlayerPrefs and shows it in Unity UI
 * grids, a profile panel and a sell flow. Owned counts are stored under keys built as "ITEM_" +
 * type + "_" + ID, and the equipped ID per type under "SELECTED_A_ID", "SELECTED_B_ID" and
 * "SELECTED_C_ID". ItemListA, ItemListB and ItemListC turn the shared itemID into the shared
 * detail and bonus fields, and every caller sets itemID, runs one of them, then reads those fields
 * at once. The panel helpers all act on the shared item field, so item must point at the right
 * panel first. Selling lowers a stored count, empties that type's grid and lists it again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Holds no item collection: each lookup writes its result into the public fields below, so a
/// caller must read them before the next lookup overwrites them.
/// </summary>
public class ItemManager : MonoBehaviour
{
    //ItemList
    public int		    itemID;
    /// <summary>
    /// Set to "A", "B" or "C" by the open-click handlers. It picks the branch in ListItems and the
    /// key in GiveItem and OnSellItemYesClick; any other value, such as empty, makes ListItems take
    /// its default branch.
    /// </summary>
    public string       itemType;
    public string       itemName;
    public string       itemDesc;
    /// <summary>
    /// Used as a sprite holder: the list methods assign its sprite and callers copy that sprite
    /// into panels and profile images.
    /// </summary>
    public Image        itemTransform;
    /// <summary>
    /// Rarity code 1 to 4, turned into a label and colour by SetItemRarityText.
    /// </summary>
    public int 		    itemRarity;
    public int 		    itemPrice;
    /// <summary>
    /// Type A items write only skill1 and skill2, type B only skill3 and skill4, and type C only
    /// skill5 and skill6, so each pair keeps whatever the last lookup of its own type left.
    /// </summary>
    public int 		    skill1_bonus;
    public int 		    skill2_bonus;
    public int 		    skill3_bonus;
    public int 		    skill4_bonus;
    public int 		    skill5_bonus;
    public int 		    skill6_bonus;
    /// <summary>
    /// Given the sprite of one equipped item by UpdateMiniGameButton.
    /// </summary>
    public Image        itemSelectedImageMiniGame;
    /// <summary>
    /// Each type has eight sprites (default, three normal, three rare, one legendary) that match
    /// IDs x00 to x07 in that order.
    /// </summary>
    public Sprite		imageA_default;
    public Sprite		imageA_normal1;
    public Sprite		imageA_normal2;
    public Sprite		imageA_normal3;
    public Sprite		imageA_rare1;
    public Sprite		imageA_rare2;
    public Sprite		imageA_rare3;
    public Sprite		imageA_legendary1;
    public Sprite		imageB_default;
    public Sprite		imageB_normal1;
    public Sprite		imageB_normal2;
    public Sprite		imageB_normal3;
    public Sprite		imageB_rare1;
    public Sprite		imageB_rare2;
    public Sprite		imageB_rare3;
    public Sprite		imageB_legendary1;
    public Sprite		imageC_default;
    public Sprite		imageC_normal1;
    public Sprite		imageC_normal2;
    public Sprite		imageC_normal3;
    public Sprite		imageC_rare1;
    public Sprite		imageC_rare2;
    public Sprite		imageC_rare3;
    public Sprite		imageC_legendary1;
    /// <summary>
    /// Show the equipped item of each type on the profile; UpdateMiniGameButton copies from their
    /// sprites.
    /// </summary>
    public Image        imageA_selected;
    public Image        imageB_selected;
    public Image        imageC_selected;
    /// <summary>
    /// Prices for rarity 2, 3 and 4 items; the default items use a fixed 10 instead. As public
    /// fields, values set in the Unity inspector replace these initial values.
    /// </summary>
    public int          price_normal = 10;
    public int          price_rare = 50;
    public int          price_legendary = 500;

    //Items Screenshot refs
    public Text         text_skill1_bonus_item;
    public Text         text_skill2_bonus_item;
    public Text         text_skill3_bonus_item;
    public Text         text_skill4_bonus_item;
    public Text         text_skill5_bonus_item;
    public Text         text_skill6_bonus_item;

    //Stats Screenshot refs
    public Text         text_skillTotal_bonus_skill;
    public Text         text_skill1_bonus_skill;
    public Text         text_skill2_bonus_skill;
    public Text         text_skill3_bonus_skill;
    public Text         text_skill4_bonus_skill;
    public Text         text_skill5_bonus_skill;
    public Text         text_skill6_bonus_skill;

    //Selected Items IDs
    public int          itemA_ID_selected;
    public int          itemB_ID_selected;
    public int          itemC_ID_selected;

    //Selected Items skill Bonus
    public int          skill1_bonus_selected;
    public int          skill2_bonus_selected;
    public int          skill3_bonus_selected;
    public int          skill4_bonus_selected;
    public int          skill5_bonus_selected;
    public int          skill6_bonus_selected;

    /// <summary>
    /// Prefab cloned for each owned ID that has no panel in its grid yet. The clone must carry an
    /// ItemAttributes component, since every step reads through
    /// GetComponent&lt;ItemAttributes&gt;().
    /// </summary>
    public GameObject   itemPanel;
    /// <summary>
    /// Grid parents for the panels of types A, B and C. Their children are matched to IDs through
    /// ItemAttributes.ID.
    /// </summary>
    public GameObject   gridItemA;
    public GameObject   gridItemB;
    public GameObject   gridItemC;

    //Sell Item
    public GameObject   sell_buttonYes;
    public GameObject   sell_buttonNo;
    public GameObject   sell_buttonDone;
    /// <summary>
    /// Gem amount credited by OnSellItemYesClick; nothing in this class assigns it.
    /// </summary>
    public int          sell_sellPrice;
    public Text         sell_textSellValue;
    public Image        sell_imageSellItem;

    /// <summary>
    /// The panel being worked on. ShowNumberOfItemsorNot, SetItemRarityText, DisableSellItem and
    /// EnableSellItem all style this object.
    /// </summary>
    public GameObject item;
    /// <summary>
    /// Stored count of the ID being looked at. It is reused by ShowNumberOfItemsorNot and serves as
    /// the base for the decrement when selling.
    /// </summary>
    public int noOfItem;

    /// <summary>
    /// Grants one copy of each default item on the first start. This makes the default wand, cloak
    /// and ring IDs, which are also the fallback selections, owned from the start; later starts
    /// keep the saved counts.
    /// </summary>
    public void Awake()
    {
        // GetInt with fallback 1 followed by SetInt turns a missing key into 1. A stored value,
        // including 0, is written back unchanged.
        PlayerPrefs.SetInt("ITEM_A_100", PlayerPrefs.GetInt("ITEM_A_100", 1));
        PlayerPrefs.SetInt("ITEM_B_200", PlayerPrefs.GetInt("ITEM_B_200", 1));
        PlayerPrefs.SetInt("ITEM_C_300", PlayerPrefs.GetInt("ITEM_C_300", 1));

        // Fills the profile images and bonus labels from the stored selections as soon as the
        // object loads.
        InitActiveItemsOnProfile();
    }

    /// <summary>
    /// Adds one to the stored count of itemType and itemID and saves at once. For example, with
    /// itemType "C", itemID 305 and a stored 2, "ITEM_C_305" becomes 3. Both fields must be set
    /// before the call. No grid is touched, so the change shows the next time ListItems runs for
    /// that type.
    /// </summary>
    public void GiveItem()
    {
        int itemValue;
        // The fallback 0 makes a first grant store 1.
        itemValue = PlayerPrefs.GetInt("ITEM_"+itemType+"_"+itemID, 0);
        PlayerPrefs.SetInt("ITEM_"+itemType+"_"+itemID, itemValue+1);
        PlayerPrefs.Save();
        Debug.Log("given item: ITEM_"+itemType+"_"+itemID+", db: "+(itemValue+1));
    }

    /// <summary>
    /// Builds or refreshes the grid of itemType by walking the eight IDs of that type in ascending
    /// order. IDs with a count of zero or less are skipped, so they get no new panel; a panel
    /// already in the grid for such an ID is not removed here, which is why selling empties the
    /// grid before calling this.
    /// </summary>
    public void ListItems()
    {
        switch (itemType)
        {
            case "A":
                // 100 to 107 is exactly the range covered by the cases of ItemListA.
                for (int x = 100; x < 108; x++) {
                    //for item - in
                    noOfItem = PlayerPrefs.GetInt("ITEM_"+itemType+"_"+x,0);
                    if (noOfItem > 0)
                    {
                        bool willCreateItemA = false;
                        // If a panel with this ID exists, only its count, badge and notification
                        // dot are refreshed; its name, rarity, selection mark and sell button keep
                        // the state they were given on creation.
                        foreach (Transform child in gridItemA.transform)
                        {
                            if(child.GetComponent<ItemAttributes>().ID == x)
                            {
                                child.GetComponent<ItemAttributes>().noOfOwnedItem = noOfItem;
                                // Points item at the found panel so ShowNumberOfItemsorNot styles
                                // this panel and not the last one created.
                                item = child.gameObject;
                                ShowNumberOfItemsorNot();
                                willCreateItemA = true;
                                // A stored 2 shows the dot and is written back as 1, so the dot
                                // appears on one listing only. A missing key reads as 1 and hides
                                // it.
                                if (PlayerPrefs.GetInt("NOTIFICATION_ITEM_ID_"+x.ToString(), 1) == 2)
                                {
                                    child.GetComponent<ItemAttributes>().dotItemNotification.SetActive(true);
                                    PlayerPrefs.SetInt("NOTIFICATION_ITEM_ID_"+x.ToString(), 1);
                                    PlayerPrefs.Save();
                                }
                                else
                                {
                                    child.GetComponent<ItemAttributes>().dotItemNotification.SetActive(false);    
                                }
                            }
                        }
                        // No panel has this ID yet, so one is created and filled from the item
                        // table.
                        if(!willCreateItemA)
                        {
                            //create a new item panel
                            item = Instantiate(itemPanel);

                            //get item data from list
                            itemID = x;
                            ItemListA();

                            //set it as inventory member
                            item.transform.SetParent(gridItemA.transform, false);

                            //attributes
                            item.GetComponent<ItemAttributes>().skill1_bonus.text = "+"+skill1_bonus+" lvl";
                            item.GetComponent<ItemAttributes>().skill2_bonus.text = "+"+skill2_bonus+" lvl";
                            item.GetComponent<ItemAttributes>().skill3_bonus.text = string.Empty;
                            item.GetComponent<ItemAttributes>().skill4_bonus.text = string.Empty;
                            item.GetComponent<ItemAttributes>().skill5_bonus.text = string.Empty;
                            item.GetComponent<ItemAttributes>().skill6_bonus.text = string.Empty;

                            item.GetComponent<ItemAttributes>().skill1_icon.SetActive(true);
                            item.GetComponent<ItemAttributes>().skill2_icon.SetActive(true);
                            item.GetComponent<ItemAttributes>().skill3_icon.SetActive(false);
                            item.GetComponent<ItemAttributes>().skill4_icon.SetActive(false);
                            item.GetComponent<ItemAttributes>().skill5_icon.SetActive(false);
                            item.GetComponent<ItemAttributes>().skill6_icon.SetActive(false);
                            // noOfItem still holds this ID's count, so the badge reads correctly.
                            ShowNumberOfItemsorNot();
                            item.GetComponent<ItemAttributes>().noOfOwnedItem = noOfItem;
                            item.GetComponent<ItemAttributes>().type = itemType;
                            item.GetComponent<ItemAttributes>().ID = x;
                            item.GetComponent<ItemAttributes>().name.text = itemName;
                            item.GetComponent<ItemAttributes>().desc.text = itemDesc;
                            item.GetComponent<ItemAttributes>().image.sprite = itemTransform.sprite;
                            item.GetComponent<ItemAttributes>().rarity = itemRarity;
                            item.GetComponent<ItemAttributes>().price = itemPrice;
                            // The label shows the full itemPrice set by ItemListA.
                            item.GetComponent<ItemAttributes>().textSellPrice.text = itemPrice.ToString();
                            // Reads itemRarity, which was just set by ItemListA.
                            SetItemRarityText();

                            // Select sprites
                            itemA_ID_selected = PlayerPrefs.GetInt("SELECTED_A_ID", 100);
                            if (itemA_ID_selected == x)
                            {
                                item.GetComponent<ItemAttributes>().selectCheckmark.SetActive(true);
                                item.GetComponent<ItemAttributes>().selectText.text = "SELECTED";
                                // The equipped item gets a dimmed, non-clickable sell button.
                                DisableSellItem();
                            }
                            else
                            {
                                item.GetComponent<ItemAttributes>().selectCheckmark.SetActive(false);
                                item.GetComponent<ItemAttributes>().selectText.text = "SELECT";
                            }

                            // Same once-only notification dot as for existing panels.
                            if (PlayerPrefs.GetInt("NOTIFICATION_ITEM_ID_"+x.ToString(), 1) == 2)
                            {
                                item.GetComponent<ItemAttributes>().dotItemNotification.SetActive(true);
                                PlayerPrefs.SetInt("NOTIFICATION_ITEM_ID_"+x.ToString(), 1);
                                PlayerPrefs.Save();
                            }
                            else
                            {
                                item.GetComponent<ItemAttributes>().dotItemNotification.SetActive(false);    
                            }

                        }
                    }
                }
            break;
        
            case "B":
                // 200 to 207 matches the cases of ItemListB.
                for (int x = 200; x < 208; x++) {
                    //for item - in
                    noOfItem = PlayerPrefs.GetInt("ITEM_"+itemType+"_"+x,0);
                    if (noOfItem > 0)
                    {
                        bool willCreateItemB = false;
                        // Existing type B panels only get their count, badge and dot refreshed.
                        foreach (Transform child in gridItemB.transform)
                        {
                            if(child.GetComponent<ItemAttributes>().ID == x)
                            {
                                child.GetComponent<ItemAttributes>().noOfOwnedItem = noOfItem;
                                item = child.gameObject;
                                ShowNumberOfItemsorNot();
                                willCreateItemB = true;    
                                if (PlayerPrefs.GetInt("NOTIFICATION_ITEM_ID_"+x.ToString(), 1) == 2)
                                {
                                    child.GetComponent<ItemAttributes>().dotItemNotification.SetActive(true);
                                    PlayerPrefs.SetInt("NOTIFICATION_ITEM_ID_"+x.ToString(), 1);
                                    PlayerPrefs.Save();
                                }
                                else
                                {
                                    child.GetComponent<ItemAttributes>().dotItemNotification.SetActive(false);    
                                }
                            }
                        }
                        if(!willCreateItemB)
                        {
                            //create a new item panel
                            item = Instantiate(itemPanel);

                            //get item data from list
                            itemID = x;
                            // Loads the details for ID x into the shared fields read below.
                            ItemListB();

                            //set it as inventory member
                            item.transform.SetParent(gridItemB.transform, false);

                            //attributes
                            item.GetComponent<ItemAttributes>().skill1_bonus.text = string.Empty;
                            item.GetComponent<ItemAttributes>().skill2_bonus.text = string.Empty;
                            item.GetComponent<ItemAttributes>().skill3_bonus.text = "+"+skill3_bonus+" lvl";
                            item.GetComponent<ItemAttributes>().skill4_bonus.text = "+"+skill4_bonus+" lvl";
                            item.GetComponent<ItemAttributes>().skill5_bonus.text = string.Empty;
                            item.GetComponent<ItemAttributes>().skill6_bonus.text = string.Empty;

                            item.GetComponent<ItemAttributes>().skill1_icon.SetActive(false);
                            item.GetComponent<ItemAttributes>().skill2_icon.SetActive(false);
                            item.GetComponent<ItemAttributes>().skill3_icon.SetActive(true);
                            item.GetComponent<ItemAttributes>().skill4_icon.SetActive(true);
                            item.GetComponent<ItemAttributes>().skill5_icon.SetActive(false);
                            item.GetComponent<ItemAttributes>().skill6_icon.SetActive(false);
                            ShowNumberOfItemsorNot();
                            item.GetComponent<ItemAttributes>().noOfOwnedItem = noOfItem;
                            item.GetComponent<ItemAttributes>().type = itemType;
                            item.GetComponent<ItemAttributes>().ID = x;
                            item.GetComponent<ItemAttributes>().name.text = itemName;
                            item.GetComponent<ItemAttributes>().desc.text = itemDesc;
                            item.GetComponent<ItemAttributes>().image.sprite = itemTransform.sprite;
                            item.GetComponent<ItemAttributes>().rarity= itemRarity;
                            item.GetComponent<ItemAttributes>().price = itemPrice;
                            item.GetComponent<ItemAttributes>().textSellPrice.text = itemPrice.ToString();
                            SetItemRarityText();

                            // Select sprites
                            itemB_ID_selected = PlayerPrefs.GetInt("SELECTED_B_ID", 200);
                            if (itemB_ID_selected == x)
                            {
                                item.GetComponent<ItemAttributes>().selectCheckmark.SetActive(true);
                                item.GetComponent<ItemAttributes>().selectText.text = "SELECTED";
                                DisableSellItem();
                            }
                            else
                            {
                                item.GetComponent<ItemAttributes>().selectCheckmark.SetActive(false);
                                item.GetComponent<ItemAttributes>().selectText.text = "SELECT";
                                // Items that are not equipped get a clickable sell button.
                                EnableSellItem();
                            }

                            // A stored 2 shows the dot once and is reset to 1.
                            if (PlayerPrefs.GetInt("NOTIFICATION_ITEM_ID_"+x.ToString(), 1) == 2)
                            {
                                item.GetComponent<ItemAttributes>().dotItemNotification.SetActive(true);
                                PlayerPrefs.SetInt("NOTIFICATION_ITEM_ID_"+x.ToString(), 1);
                                PlayerPrefs.Save();
                            }
                            else
                            {
                                item.GetComponent<ItemAttributes>().dotItemNotification.SetActive(false);    
                            }
                        }
                    }
                }
            break;

            case "C":
                // 300 to 307 matches the cases of ItemListC.
                for (int x = 300; x < 308; x++) {
                    //for item - in
                    noOfItem = PlayerPrefs.GetInt("ITEM_"+itemType+"_"+x,0);
                    if (noOfItem > 0)
                    {
                        bool willCreateItemC = false;
                        // Existing type C panels only get their count, badge and dot refreshed.
                        foreach (Transform child in gridItemC.transform)
                        {
                            if(child.GetComponent<ItemAttributes>().ID == x)
                            {
                                child.GetComponent<ItemAttributes>().noOfOwnedItem = noOfItem;
                                item = child.gameObject;
                                ShowNumberOfItemsorNot();
                                willCreateItemC = true;
                                if (PlayerPrefs.GetInt("NOTIFICATION_ITEM_ID_"+x.ToString(), 1) == 2)
                                {
                                    child.GetComponent<ItemAttributes>().dotItemNotification.SetActive(true);
                                    PlayerPrefs.SetInt("NOTIFICATION_ITEM_ID_"+x.ToString(), 1);
                                    PlayerPrefs.Save();
                                }
                                else
                                {
                                    child.GetComponent<ItemAttributes>().dotItemNotification.SetActive(false);    
                                }
                            }
                        }
                        if(!willCreateItemC)
                        {
                            //create a new item panel
                            item = Instantiate(itemPanel);

                            //get item data from list
                            itemID = x;
                            // Loads the details for ID x into the shared fields read below.
                            ItemListC();

                            //set it as inventory member
                            item.transform.SetParent(gridItemC.transform, false);

                            //attributes
                            item.GetComponent<ItemAttributes>().skill1_bonus.text = string.Empty;
                            item.GetComponent<ItemAttributes>().skill2_bonus.text = string.Empty;
                            item.GetComponent<ItemAttributes>().skill3_bonus.text = string.Empty;
                            item.GetComponent<ItemAttributes>().skill4_bonus.text = string.Empty;
                            item.GetComponent<ItemAttributes>().skill5_bonus.text = "+"+skill5_bonus+" lvl";
                            item.GetComponent<ItemAttributes>().skill6_bonus.text = "+"+skill6_bonus+" lvl";

                            item.GetComponent<ItemAttributes>().skill1_icon.SetActive(false);
                            item.GetComponent<ItemAttributes>().skill2_icon.SetActive(false);
                            item.GetComponent<ItemAttributes>().skill3_icon.SetActive(false);
                            item.GetComponent<ItemAttributes>().skill4_icon.SetActive(false);
                            item.GetComponent<ItemAttributes>().skill5_icon.SetActive(true);
                            item.GetComponent<ItemAttributes>().skill6_icon.SetActive(true);
                            ShowNumberOfItemsorNot();
                            item.GetComponent<ItemAttributes>().noOfOwnedItem = noOfItem;
                            item.GetComponent<ItemAttributes>().type = itemType;
                            item.GetComponent<ItemAttributes>().ID = x;
                            item.GetComponent<ItemAttributes>().name.text = itemName;
                            item.GetComponent<ItemAttributes>().desc.text = itemDesc;
                            item.GetComponent<ItemAttributes>().image.sprite = itemTransform.sprite;
                            item.GetComponent<ItemAttributes>().rarity = itemRarity;
                            item.GetComponent<ItemAttributes>().price = itemPrice;
                            item.GetComponent<ItemAttributes>().textSellPrice.text = itemPrice.ToString();
                            SetItemRarityText();

                            // Select sprites
                            itemC_ID_selected = PlayerPrefs.GetInt("SELECTED_C_ID", 300);
                            if (itemC_ID_selected == x)
                            {
                                item.GetComponent<ItemAttributes>().selectCheckmark.SetActive(true);
                                item.GetComponent<ItemAttributes>().selectText.text = "SELECTED";
                                DisableSellItem();
                            }
                            else
                            {
                                item.GetComponent<ItemAttributes>().selectCheckmark.SetActive(false);
                                item.GetComponent<ItemAttributes>().selectText.text = "SELECT";
                                // Items that are not equipped get a clickable sell button.
                                EnableSellItem();
                            }

                            // A stored 2 shows the dot once and is reset to 1.
                            if (PlayerPrefs.GetInt("NOTIFICATION_ITEM_ID_"+x.ToString(), 1) == 2)
                            {
                                item.GetComponent<ItemAttributes>().dotItemNotification.SetActive(true);
                                PlayerPrefs.SetInt("NOTIFICATION_ITEM_ID_"+x.ToString(), 1);
                                PlayerPrefs.Save();
                            }
                            else
                            {
                                item.GetComponent<ItemAttributes>().dotItemNotification.SetActive(false);    
                            }
                        }
                    }
                }
            break;

            default: //triggers only at the start, because itemType is empty
                // Lists type A only, with the literal "ITEM_A_" key and a literal "A" on each new
                // panel, since itemType does not name a type in this branch.
                for (int a = 100; a < 108; a++) {
                    //for item - in
                    noOfItem = PlayerPrefs.GetInt("ITEM_A_"+a,0);
                    if (noOfItem > 0)
                    {
                        bool willCreateItemA = false;
                        // Existing type A panels only get their count, badge and dot refreshed.
                        foreach (Transform child in gridItemA.transform)
                        {
                            if(child.GetComponent<ItemAttributes>().ID == a)
                            {
                                child.GetComponent<ItemAttributes>().noOfOwnedItem = noOfItem;
                                item = child.gameObject;
                                ShowNumberOfItemsorNot();
                                willCreateItemA = true;
                                if (PlayerPrefs.GetInt("NOTIFICATION_ITEM_ID_"+a.ToString(), 1) == 2)
                                {
                                    child.GetComponent<ItemAttributes>().dotItemNotification.SetActive(true);
                                    PlayerPrefs.SetInt("NOTIFICATION_ITEM_ID_"+a.ToString(), 1);
                                    PlayerPrefs.Save();
                                }
                                else
                                {
                                    child.GetComponent<ItemAttributes>().dotItemNotification.SetActive(false);    
                                }
                            }
                        }
                        if(!willCreateItemA)
                        {
                            //create a new item panel
                            item = Instantiate(itemPanel);

                            //get item data from list
                            itemID = a;
                            // Loads the details for ID a into the shared fields read below.
                            ItemListA();

                            //set it as inventory member
                            item.transform.SetParent(gridItemA.transform, false);

                            //attributes
                            item.GetComponent<ItemAttributes>().skill1_bonus.text = "+"+skill1_bonus+" lvl";
                            item.GetComponent<ItemAttributes>().skill2_bonus.text = "+"+skill2_bonus+" lvl";
                            item.GetComponent<ItemAttributes>().skill3_bonus.text = string.Empty;
                            item.GetComponent<ItemAttributes>().skill4_bonus.text = string.Empty;
                            item.GetComponent<ItemAttributes>().skill5_bonus.text = string.Empty;
                            item.GetComponent<ItemAttributes>().skill6_bonus.text = string.Empty;
                            ShowNumberOfItemsorNot();
                            item.GetComponent<ItemAttributes>().noOfOwnedItem = noOfItem;
                            item.GetComponent<ItemAttributes>().type = "A";
                            item.GetComponent<ItemAttributes>().ID = a;
                            item.GetComponent<ItemAttributes>().name.text = itemName;
                            item.GetComponent<ItemAttributes>().desc.text = itemDesc;
                            item.GetComponent<ItemAttributes>().image.sprite = itemTransform.sprite;
                            item.GetComponent<ItemAttributes>().rarity = itemRarity;
                            item.GetComponent<ItemAttributes>().price = itemPrice;
                            item.GetComponent<ItemAttributes>().textSellPrice.text = itemPrice.ToString();
                            SetItemRarityText();

                            // Select sprites
                            itemA_ID_selected = PlayerPrefs.GetInt("SELECTED_A_ID", 100);
                            if (itemA_ID_selected == a)
                            {
                                item.GetComponent<ItemAttributes>().selectCheckmark.SetActive(true);
                                item.GetComponent<ItemAttributes>().selectText.text = "SELECTED";
                                DisableSellItem();
                            }
                            else
                            {
                                item.GetComponent<ItemAttributes>().selectCheckmark.SetActive(false);
                                item.GetComponent<ItemAttributes>().selectText.text = "SELECT";
                                EnableSellItem();
                            }

                            // A stored 2 shows the dot once and is reset to 1.
                            if (PlayerPrefs.GetInt("NOTIFICATION_ITEM_ID_"+a.ToString(), 1) == 2)
                            {
                                item.GetComponent<ItemAttributes>().dotItemNotification.SetActive(true);
                                PlayerPrefs.SetInt("NOTIFICATION_ITEM_ID_"+a.ToString(), 1);
                                PlayerPrefs.Save();
                            }
                            else
                            {
                                item.GetComponent<ItemAttributes>().dotItemNotification.SetActive(false);    
                            }
                        }
                    }
                }
            break;
        }
    }

    /// <summary>
    /// Makes the sell button of the item panel non-clickable and drops the alpha of its background,
    /// text and gem to 100 of 255, so it looks dimmed. EnableSellItem reverses both.
    /// </summary>
    public void DisableSellItem()
    {
        item.GetComponent<ItemAttributes>().buttonSell.GetComponent<Button>().interactable = false;
        item.GetComponent<ItemAttributes>().buttonSellBg.color = new Color32(255,255,255,100);
        item.GetComponent<ItemAttributes>().buttonSellText.color = new Color32(252,213,151,100); //orange(252, 213, 151, 255)
        item.GetComponent<ItemAttributes>().buttonSellGem.color = new Color32(255,255,255,100);
    }

    /// <summary>
    /// Restores full alpha 255 and makes the button clickable again. Like DisableSellItem, it needs
    /// item set first.
    /// </summary>
    public void EnableSellItem()
    {
        item.GetComponent<ItemAttributes>().buttonSell.GetComponent<Button>().interactable = true;
        item.GetComponent<ItemAttributes>().buttonSellBg.color = new Color32(255,255,255,255);
        item.GetComponent<ItemAttributes>().buttonSellText.color = new Color32(252,213,151,255); //orange(252, 213, 151, 255)
        item.GetComponent<ItemAttributes>().buttonSellGem.color = new Color32(255,255,255,255);
    }

    /// <summary>
    /// Maps itemRarity to a label and colour on the item panel: 1 Default, 2 Common, 3 Rare, 4
    /// Legendary. Any other value gets the Default look. For example, ID 104 has rarity 3 and shows
    /// "Rare".
    /// </summary>
    public void SetItemRarityText()
    {
        switch (itemRarity)
        {
            case 1:
                item.GetComponent<ItemAttributes>().textRarity.text = "Default";
                item.GetComponent<ItemAttributes>().textRarity.color = new Color32(234,207,167,255);
            break;
            case 2:
                item.GetComponent<ItemAttributes>().textRarity.text = "Common";
                item.GetComponent<ItemAttributes>().textRarity.color = new Color32(204,204,255,255); //blue rgb (204, 204, 255)
            break;
            case 3:
                item.GetComponent<ItemAttributes>().textRarity.text = "Rare";
                item.GetComponent<ItemAttributes>().textRarity.color = new Color32(204,255,204,255); //green rgb (204, 255, 204)
            break;
            case 4:
                item.GetComponent<ItemAttributes>().textRarity.text = "Legendary";
                item.GetComponent<ItemAttributes>().textRarity.color = new Color32(255,255,204,255); //yellow rgb (255, 255, 204)
            break;
            default:
                item.GetComponent<ItemAttributes>().textRarity.text = "Default";
                item.GetComponent<ItemAttributes>().textRarity.color = new Color32(234,207,167,255);
            break;
        }
    }

    /// <summary>
    /// Hides the count badge when exactly one copy is owned; otherwise it shows "x" plus the count,
    /// so 4 gives "x4". In ListItems it is reached only with a count above zero.
    /// </summary>
    public void ShowNumberOfItemsorNot()
    {
        if (noOfItem == 1)
        {
            item.GetComponent<ItemAttributes>().badgeNoOfItems.SetActive(false);
        }
        else
        {
            item.GetComponent<ItemAttributes>().badgeNoOfItems.SetActive(true);
            item.GetComponent<ItemAttributes>().noOfItems.text = "x" + noOfItem.ToString();
        }
    }

    /// <summary>
    /// Handles A, B and C in that order. For each, it sets itemID to the stored selection, runs
    /// that type's list method, then copies the sprite and two bonuses out before the next lookup
    /// reuses the shared fields. A stored ID the table does not know shows the default item of that
    /// type. Afterwards itemID and the detail fields hold the selected type C item.
    /// </summary>
    public void InitActiveItemsOnProfile()
    {
        // Profile Panel
        itemA_ID_selected = PlayerPrefs.GetInt("SELECTED_A_ID", 100);
        itemB_ID_selected = PlayerPrefs.GetInt("SELECTED_B_ID", 200);
        itemC_ID_selected = PlayerPrefs.GetInt("SELECTED_C_ID", 300);

        itemID = itemA_ID_selected;
        ItemListA();
        // Copied at once because ItemListB and ItemListC overwrite itemTransform.sprite next.
        imageA_selected.sprite = itemTransform.sprite;
        skill1_bonus_selected = skill1_bonus;
        skill2_bonus_selected = skill2_bonus;
        // Item labels carry " lvl"; the stats labels below show only the signed number.
        text_skill1_bonus_item.text = "+"+skill1_bonus.ToString()+" lvl";
        text_skill2_bonus_item.text = "+"+skill2_bonus.ToString()+" lvl";
        text_skill1_bonus_skill.text = "+"+skill1_bonus.ToString();
        text_skill2_bonus_skill.text = "+"+skill2_bonus.ToString();

        itemID = itemB_ID_selected;
        ItemListB();
        imageB_selected.sprite = itemTransform.sprite;
        skill3_bonus_selected = skill3_bonus;
        skill4_bonus_selected = skill4_bonus;
        text_skill3_bonus_item.text = "+"+skill3_bonus.ToString()+" lvl";
        text_skill4_bonus_item.text = "+"+skill4_bonus.ToString()+" lvl";
        text_skill3_bonus_skill.text = "+"+skill3_bonus.ToString();
        text_skill4_bonus_skill.text = "+"+skill4_bonus.ToString();

        
        itemID = itemC_ID_selected;
        ItemListC();
        imageC_selected.sprite = itemTransform.sprite;
        skill5_bonus_selected = skill5_bonus;
        skill6_bonus_selected = skill6_bonus;
        text_skill5_bonus_item.text = "+"+skill5_bonus.ToString()+" lvl";
        text_skill6_bonus_item.text = "+"+skill6_bonus.ToString()+" lvl";
        text_skill5_bonus_skill.text = "+"+skill5_bonus.ToString();
        text_skill6_bonus_skill.text = "+"+skill6_bonus.ToString();

        // Sums the six bonuses just loaded. All defaults give +6; a Dragonskull Wand (25 and 15)
        // with default cloak and ring gives 25+15+1+1+1+1 = +44.
        text_skillTotal_bonus_skill.text = "+"+(skill1_bonus+skill2_bonus+skill3_bonus+skill4_bonus+skill5_bonus+skill6_bonus).ToString();

        // Runs only when typeOfLine equals "MiniGame". It comes after the selected images are set
        // because UpdateMiniGameButton copies from them.
        if(GM.gm.tm.typeOfLine=="MiniGame")
        {
            UpdateMiniGameButton();
        }
    }

    /// <summary>
    /// Picks which equipped item image the mini game button shows, by miniGameNumber: "1" and "4"
    /// use type C, "2" and "6" use type A, "3" and "5" use type B. Any other value changes nothing
    /// and calls NameTheMiniGameButton on no path.
    /// </summary>
    public void UpdateMiniGameButton()
    {
        switch (GM.gm.mgm.miniGameNumber)
        {
            case "1":
                GM.gm.mgm.NameTheMiniGameButton();
                itemSelectedImageMiniGame.sprite = imageC_selected.sprite;
            break;
            case "2":
                GM.gm.mgm.NameTheMiniGameButton();
                itemSelectedImageMiniGame.sprite = imageA_selected.sprite;
            break;
            case "3":
                GM.gm.mgm.NameTheMiniGameButton();
                itemSelectedImageMiniGame.sprite = imageB_selected.sprite;
            break;
            case "4":
                GM.gm.mgm.NameTheMiniGameButton();
                itemSelectedImageMiniGame.sprite = imageC_selected.sprite;
            break;
            case "5":
                GM.gm.mgm.NameTheMiniGameButton();
                itemSelectedImageMiniGame.sprite = imageB_selected.sprite;
            break;
            case "6":
                GM.gm.mgm.NameTheMiniGameButton();
                itemSelectedImageMiniGame.sprite = imageA_selected.sprite;
            break;
        }
    }

    /// <summary>
    /// itemType is set before ListItems because ListItems chooses its branch from it. A stored 2
    /// under the profile notification key then calls SwitchOffItemANotification.
    /// </summary>
    public void OnItemAOpenClick()
	{
        GM.gm.sm.PlayClickSoundOnClick();
		GM.gm.sm.panelItemA.SetActive(true);
        itemType = "A";

        // List items in the bag
        ListItems();

        if (PlayerPrefs.GetInt("NOTIFICATION_PROFILE_ITEMA", 1) == 2)
        {
            GM.gm.not.SwitchOffItemANotification();    
        }
	}

	/// <summary>
	/// Same steps as OnItemAOpenClick, for type B and its own notification key.
	/// </summary>
	public void OnItemBOpenClick()
	{
        GM.gm.sm.PlayClickSoundOnClick();
		GM.gm.sm.panelItemB.SetActive(true);
        itemType = "B";

        // List items in the bag
        ListItems();

        if (PlayerPrefs.GetInt("NOTIFICATION_PROFILE_ITEMB", 1) == 2)
        {
            GM.gm.not.SwitchOffItemBNotification();    
        }
	}

	/// <summary>
	/// Same steps as OnItemAOpenClick, for type C and its own notification key.
	/// </summary>
	public void OnItemCOpenClick()
	{
        GM.gm.sm.PlayClickSoundOnClick();
		GM.gm.sm.panelItemC.SetActive(true);
        itemType = "C";

        // List items in the bag
        ListItems();

        if (PlayerPrefs.GetInt("NOTIFICATION_PROFILE_ITEMC", 1) == 2)
        {
            GM.gm.not.SwitchOffItemCNotification();    
        }
	}

	/// <summary>
	/// Hides the panel and reloads the profile from the stored selections, so it shows what is now
	/// saved.
	/// </summary>
	public void OnItemACloseClick()
	{
        GM.gm.sm.PlayClickSoundOnClick();
		GM.gm.sm.panelItemA.SetActive(false);
        InitActiveItemsOnProfile();
	}

	/// <summary>
	/// Same steps as OnItemACloseClick, for type B.
	/// </summary>
	public void OnItemBCloseClick()
	{
        GM.gm.sm.PlayClickSoundOnClick();
		GM.gm.sm.panelItemB.SetActive(false);
        InitActiveItemsOnProfile(); 
	}

	/// <summary>
	/// Same steps as OnItemACloseClick, for type C.
	/// </summary>
	public void OnItemCCloseClick()
	{
        GM.gm.sm.PlayClickSoundOnClick();
		GM.gm.sm.panelItemC.SetActive(false);
        InitActiveItemsOnProfile(); 
	}

    /// <summary>
    /// Table lookup for type A on itemID. Each case writes name, description, sprite, rarity, price
    /// and skill 1 and 2 bonuses; the default case repeats ID 100. The bonus pairs add up to 2 for
    /// default, 6 for each normal, 12 for each rare and 40 for the legendary item.
    /// </summary>
    public void ItemListA()
    {
        switch (itemID) 
        {
            case 100:
                itemName = "Second-hand wand";
                itemDesc = "Not the greatest, but at least you didn’t find it on the street.";
                itemTransform.sprite = imageA_default;
                itemRarity = 1;
                itemPrice = 10;
                skill1_bonus = 1;
                skill2_bonus = 1;
            break;

            case 101:
                itemName = "Hocus-Focus";
                itemDesc = "The wand of wizards who enjoy contemplating more than rushing into action.";
                itemTransform.sprite = imageA_normal1;
                itemRarity = 2;
                // Normal, rare and legendary prices come from the editable price fields, so
                // changing them changes every item of that rarity.
                itemPrice = price_normal;
                skill1_bonus = 2;
                skill2_bonus = 4;
            break;

            case 102:
               itemName = "Wand of Action";
                itemDesc = "For those who think those who hesitate are lost… or just love blowing stuff up.";
                itemTransform.sprite = imageA_normal2;
                itemRarity = 2;
                itemPrice = price_normal;
                skill1_bonus = 4;
                skill2_bonus = 2;
            break;

            case 103:
                itemName = "Wand of Tranquility";
                itemDesc = "For the ones trying to keep the balance in an imbalanced world.";
                itemTransform.sprite = imageA_normal3;
                itemRarity = 2;
                itemPrice = price_normal;
                skill1_bonus = 3;
                skill2_bonus = 3;
            break;

            case 104:
                itemName = "Coldbringer";
                itemDesc = "Winter is coming, especially if you bring it yourself.";
                itemTransform.sprite = imageA_rare1;
                itemRarity = 3;
                itemPrice = price_rare;
                skill1_bonus = 4;
                skill2_bonus = 8;
            break;

            case 105:
                itemName = "Emerald Wand";
                itemDesc = "The wand of true maestros. One must earn its respect before waving it around.";
                itemTransform.sprite = imageA_rare2;
                itemRarity = 3;
                itemPrice = price_rare;
                skill1_bonus = 6;
                skill2_bonus = 6;
            break;

            case 106:
                itemName = "Royal Judgment";
                itemDesc = "Only gods can judge mortals… and the ones who carry this wand.";
                itemTransform.sprite = imageA_rare3;
                itemRarity = 3;
                itemPrice = price_rare;
                skill1_bonus = 8;
                skill2_bonus = 4;
            break;

            case 107:
                itemName = "Dragonskull Wand";
                itemDesc = "‘Nah, this wand is only a legend. Dragons were never real, right? Right?!’";
                itemTransform.sprite = imageA_legendary1;
                itemRarity = 4;
                itemPrice = price_legendary;
                skill1_bonus = 25;
                skill2_bonus = 15;
            break;

            default:
                itemName = "Second-hand wand";
                itemDesc = "Not the greatest, but at least you didn’t find it on the street.";
                itemTransform.sprite = imageA_default;
                itemRarity = 1;
                itemPrice = 10;
                skill1_bonus = 1;
                skill2_bonus = 1;
            break;
        }
    }

    /// <summary>
    /// Table lookup for type B that writes the same detail fields, with skill 3 and 4 bonuses; the
    /// default case repeats ID 200. Bonus totals follow the type A pattern: 2, 6, 12 and 40.
    /// </summary>
    public void ItemListB()
    {
        switch (itemID) 
        {
            case 200:
                itemName = "Grandpa’s cloak";
                itemDesc = "Not really valuable, not even in a sentimental sense… It wasn’t your grandpa’s.";
                itemTransform.sprite = imageB_default;
                itemRarity = 1;
                itemPrice = 10;
                skill3_bonus = 1;
                skill4_bonus = 1;
            break;

            case 201:
                itemName = "Cloak of Caution";
                itemDesc = "For the ones who are always alert and hate surprises, especially at their own birthday parties.";
                itemTransform.sprite = imageB_normal1;
                itemRarity = 2;
                itemPrice = price_normal;
                skill3_bonus = 2;
                skill4_bonus = 4;
            break;

            case 202:
                itemName = "Cloak of Courage";
                itemDesc = "For the ones who always seek adventure and whose buttocks weren’t made for sitting too long.";
                itemTransform.sprite = imageB_normal2;
                itemRarity = 2;
                itemPrice = price_normal;
                skill3_bonus = 4;
                skill4_bonus = 2;
            break;

            case 203:
                itemName = "Cloak of Balance";
                itemDesc = "For the ones who think ‘adventure’ is just a fancy word for trouble.";
                itemTransform.sprite = imageB_normal3;
                itemRarity = 2;
                itemPrice = price_normal;
                skill3_bonus = 3;
                skill4_bonus = 3;
            break;
            
            case 204:
                itemName = "Blizzard";
                itemDesc = "Your enemies hadn’t known cold… until they met this cloak.";
                itemTransform.sprite = imageB_rare1;
                itemRarity = 3;
                itemPrice = price_rare;
                skill3_bonus = 4;
                skill4_bonus = 8;
            break;

            case 205:
                itemName = "Emerald Cloak";
                itemDesc = "A cloak woven with gems and power. Many great wizards struggled to get their hands on it and failed.";
                itemTransform.sprite = imageB_rare2;
                itemRarity = 3;
                itemPrice = price_rare;
                skill3_bonus = 8;
                skill4_bonus = 4;
            break;
            
            case 206:
                itemName = "Royal Robe";
                itemDesc = "Even the sight of this cloak makes your enemies kneel and pledge loyalty.";
                itemTransform.sprite = imageB_rare3;
                itemRarity = 3;
                itemPrice = price_rare;
                skill3_bonus = 6;
                skill4_bonus = 6;
            break;

            case 207:
                itemName = "Dragonstorm Cloak";
                itemDesc = "All other cloaks can protect you from storms. But what if a storm is caused by… dragons?";
                itemTransform.sprite = imageB_legendary1;
                itemRarity = 4;
                itemPrice = price_legendary;
                skill3_bonus = 25;
                skill4_bonus = 15;
            break;

            default:
                itemName = "Grandpa’s cloak";
                itemDesc = "Not really valuable, not even in a sentimental sense… It wasn’t your grandpa’s.";
                itemTransform.sprite = imageB_default;
                itemRarity = 1;
                itemPrice = 10;
                skill3_bonus = 1;
                skill4_bonus = 1;
            break;
        }
    }

    /// <summary>
    /// Table lookup for type C that writes the same detail fields, with skill 5 and 6 bonuses; the
    /// default case repeats ID 300. Bonus totals follow the type A pattern: 2, 6, 12 and 40.
    /// </summary>
    public void ItemListC()
    {
        switch (itemID) 
        {
            case 300:
                itemName = "Ring from the attic";
                itemDesc = "Well, at least it was free.";
                itemTransform.sprite = imageC_default;
                itemRarity = 1;
                itemPrice = 10;
                skill5_bonus = 1;
                skill6_bonus = 1;
            break;

            case 301:
                itemName = "Riddler";
                itemDesc = "For the ones who love puzzles and riddles but alsowish they could solve them.";
                itemTransform.sprite = imageC_normal1;
                itemRarity = 2;
                itemPrice = price_normal;
                skill5_bonus = 2;
                skill6_bonus = 4;
            break;

            case 302:
                itemName = "Pumpking";
                itemDesc = "Always sneaking around, up to no good? This match was made in mischievous heaven.";
                itemTransform.sprite = imageC_normal2;
                itemRarity = 2;
                itemPrice = price_normal;
                skill5_bonus = 4;
                skill6_bonus = 2;
            break;

            case 303:
                itemName = "Peacemaker";
                itemDesc = "A ring forged in the heart of nature, only for agents of peace and balance.";
                itemTransform.sprite = imageC_normal3;
                itemRarity = 2;
                itemPrice = price_normal;
                skill5_bonus = 3;
                skill6_bonus = 3;
            break;
            
            case 304:
                itemName = "Icewrath";
                itemDesc = "Effective, ruthless and cold like the darkest winter night. (Or the hearts of some…)";
                itemTransform.sprite = imageC_rare1;
                itemRarity = 3;
                itemPrice = price_rare;
                skill5_bonus = 4;
                skill6_bonus = 8;
            break;

            case 305:
                itemName = "Megamage";
                itemDesc = "You think you know power? Think again. (With the master of rings.)";
                itemTransform.sprite = imageC_rare2;
                itemRarity = 3;
                itemPrice = price_rare;
                skill5_bonus = 8;
                skill6_bonus = 4;
            break;
            
            case 306:
                itemName = "Crown Jewel";
                itemDesc = "Having a crown makes you king. What does having all the crowns make you? You took the first step to find out.";
                itemTransform.sprite = imageC_rare3;
                itemRarity = 3;
                itemPrice = price_rare;
                skill5_bonus = 6;
                skill6_bonus = 6;
            break;

            case 307:
                itemName = "Dragonmind Ring";
                itemDesc = "Dragons used to live for thousands of years… Imagine thinking like one.";
                itemTransform.sprite = imageC_legendary1;
                itemRarity = 4;
                itemPrice = price_legendary;
                skill5_bonus = 25;
                skill6_bonus = 15;
            break;

            default:
                itemName = "Ring from the attic";
                itemDesc = "Well, at least it was free.";
                itemTransform.sprite = imageC_default;
                itemRarity = 1;
                itemPrice = 10;
                skill5_bonus = 1;
                skill6_bonus = 1;
            break;
        }
    }

    //Sell Item//

    public void OnSellItemYesClick()
    {
        // Sells one copy of the item named by itemType and itemID. It relies on those fields,
        // noOfItem and sell_sellPrice already describing the chosen item when it is called. It
        // credits gems, starts the count-up, saves the lower count, switches the dialog to Done,
        // then rebuilds that type's grid.
        GM.gm.sm.PlayClickSoundOnClick();
        GM.gm.sm.SuccessSoundPlay();
        GM.gm.cm.CheckCurrentGems();
        // _addGems is set before AddGems, and the count-up coroutine later reads it as the amount
        // to count up.
        GM.gm.cm._addGems = sell_sellPrice;
        GM.gm.cm.AddGems();
        // The coroutine's first step is a 0.1 second wait, so the rest of this method finishes
        // before it reads any values.
        StartCoroutine(WaitToShowCurrentGems());
        // With noOfItem 3 the key is saved as 2. With 1 it becomes 0, so the rebuilt grid skips
        // this ID and its panel disappears.
        PlayerPrefs.SetInt("ITEM_"+itemType+"_"+itemID, noOfItem-1);
        PlayerPrefs.Save();
        noOfItem = noOfItem - 1;
        GM.gm.im.sell_buttonYes.SetActive(false);
        GM.gm.im.sell_buttonNo.SetActive(false);
        GM.gm.im.sell_buttonDone.SetActive(true);
        sell_textSellValue.text = " SOLD";

        // Only the grid of the sold type is emptied; other grids keep their panels.
        switch (itemType)
		{
		    case "A":
		    	// Update inventory menu item - destroy all and recreate all
                foreach (Transform child in gridItemA.transform)
                {
                    Destroy(child.gameObject);
                }
                gridItemA.transform.DetachChildren();
		    break;

		    case "B":
				foreach (Transform child in gridItemB.transform)
                {
                    Destroy(child.gameObject);
                }
                gridItemB.transform.DetachChildren();
            break;

			case "C":
				foreach (Transform child in gridItemC.transform)
                {
                    Destroy(child.gameObject);
                }
                gridItemC.transform.DetachChildren();
            break;

		    // An itemType other than A, B or C leaves every grid untouched before ListItems runs.
		    default:
		    	//do nothing
		    break;
		}

        // Update inventory menu item
        ListItems();
    }

    /// <summary>
    /// Counts the sell dialog's gem label up from the old total to _currentGems, one step every
    /// 0.01 seconds. For a sale of 50 with a new total of 1050, it starts at 1000, adds 2 once
    /// (1002), then adds 1 forty-eight times, ending exactly at 1050.
    /// </summary>
    IEnumerator WaitToShowCurrentGems()
    {
        yield return new WaitForSeconds(0.1f);
        // The old total is derived as the current total minus the amount just added.
        int gemsShown = GM.gm.cm._currentGems - GM.gm.cm._addGems;
        while (gemsShown < GM.gm.cm._currentGems)
        {
            // Steps shrink as the gap narrows: 200 while 1000 or more remain, 20 while 100 or more
            // remain, 2 while 50 or more remain, and 1 after that. Each step is no larger than the
            // remaining gap, so the label never passes _currentGems.
            if (gemsShown<=GM.gm.cm._currentGems-10000){
                gemsShown = gemsShown + 200;
            }
            else if(gemsShown<=GM.gm.cm._currentGems-1000){
                gemsShown = gemsShown + 200;
            }
            else if (gemsShown<=GM.gm.cm._currentGems-100){
                gemsShown = gemsShown + 20;
            }
            else if (gemsShown<=GM.gm.cm._currentGems-50){
                gemsShown = gemsShown + 2;
            }
            else{
                gemsShown = gemsShown + 1;
            }
            // The label is refreshed after each step, so every intermediate value is shown.
            GM.gm.sm.textGemsSellItem.text = "x"+gemsShown.ToString();
            yield return new WaitForSeconds(0.01f);
        }
    }
}
