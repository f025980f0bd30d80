/*
 * Drives the shop screen and stores item state in PlayerPrefs: each category keeps one int bitmask
 * of owned items (bit n set means item n is owned) and one int holding the selected item. Gameplay
 * scripts can call the static API without a shop, but BuyCurrent, SelectCurrent and IsCurrentOwned
 * go through the instance saved in Awake. Awake finds the description and worn-item objects.
 * OnEnable restores the browsed category and item, refreshes the worn items, and after the end of
 * the frame finds the preview models once. ShowCurrentItem hides everything, then turns on the
 * arrows, buttons, price, model and description for the current pair.
 */
using System.Collections;
using UnityEngine;

public class ItemManager : MonoBehaviour
{

    #region Members

    /// <summary>
    /// Set in Awake to the latest instance; the static *Current methods dereference it, so they
    /// need a shop that has already woken.
    /// </summary>
    private static ItemManager m_instance;

    public UILabel ItemPrice;
    public UILabel Coins;
    public GameObject Hair;
    public GameObject Owned;
    
    public UIButton ButBuyParent;
    public GameObject ButBuy;
    public GameObject ButSelect;
    public MenuOpenGetCoins GetMoreCoinsRoot;
    
    public GameObject ArrowPrev;
    public GameObject ArrowNext;

    public Categories CurrentCategory = Categories.SHOES;
    public int CurrentItem = 0;

    /// <summary>
    /// Stays true until the first ShowCurrentOnEnable fills ItemObjects; later enables reuse those
    /// references.
    /// </summary>
    private bool m_find = true;
    
    #endregion

    #region Data

    public static string CurrentItemKey = "shop.currentitem";
    public static string CurrentCategoryKey = "shop.currentcategory";

    public enum Categories
    {
        SHOES = 0,
        STICKS = 1,
        CAPS = 2,
        MISC = 3,
    }

    /// <summary>
    /// Indexed by (int)Categories. Each entry is both the PlayerPrefs key of that category's owned
    /// bitmask and the folder under "Items/" where its preview models are looked up.
    /// </summary>
    public static string[] ItemCategoryPrefsKeys =
    {
        "Shoes",
        "Stick",
        "Cap",
        "Misc"
    };

    public static string[] ItemSelectedPrefsKeys =
    {
        "ShoeSelected",
        "StickSelected",
        "CapSelected",
        "MiscSelected"
    };

    /// <summary>
    /// Item counts per category. All loops use these instead of the array widths, so MISC only
    /// visits indices 0 to 2.
    /// </summary>
    private int[] NoOfItems =
    {
        5,
        5,
        5,
        3
    };

    /// <summary>
    /// Values restart at 0 in every category, so an Items value means something only together with
    /// a category; it is also the bit index in the owned mask. NONE (-1) is what GetItemSelected
    /// returns when nothing has been stored.
    /// </summary>
    public enum Items
    {
        NONE = -1,

        SHOES_0_LEATHER = 0,
        SHOES_1_SAFE_SPIKES = 1,
        SHOES_2_HORNED_STUN = 2,
        SHOES_3_CLOWN_HIGHER = 3,
        SHOES_4_MERCURY_FAST = 4,

        STICK_0_STUN = 0,
        STICK_1_CHUMB = 1,
        STICK_2_SHARK = 2,
        STICK_3_FREEZE = 3,
        STICK_4_BASEBALL = 4,

        CAP_0_CONV = 0,
        CAP_1_FIRE = 1,
        CAP_2_GUARD = 2,
        CAP_3_LAJKONIK_CAT_GATE = 3,
        CAP_4_CLOWN_LIGHT = 4,

        MISC_0_CHECKPOINT = 0,
        MISC_1_CHECKPOINT_X5 = 1,
        MISC_2_MAGNET_SHEEP = 2,
        MISC_3_MAGNET_ALL = 3,
    }

    private GameObject[,] ItemObjects = new GameObject[4, 5];

    private string[,] ItemNames =
    {
        {"shoe00", "shoe04", "shoe03", "shoe01", "shoe02"},
        {"stick_01M", "stick_02M", "stick_03M", "stick_05M", "stick_04M"},
        {"cap_00", "cap_04", "cap_02", "cap_01", "cap_03"},
        {"amulet_01", "amulet_01a", "amulet_02", null, null}
    };

    /// <summary>
    /// A false slot is skipped by NextItem and PrevItem, and it hides the next arrow when it
    /// directly follows the current item.
    /// </summary>
    public static bool[,] Available =
    {
        {true, true, true, true, true},
        {true, true, true, true, false},
        {true, true, true, true, false},
        {true, true, false, false, false}
    };

    private int[,] ItemPrices =
    {
        {500, 3500, 3500, 4000, 4000},
        {500, 1500, 2500, 2500, 2000},
        {500, 3500, 3500, 3500, 0},
        {200, 800, 3200, 0, 0}
    };

    private string[,] ItemDesc =
    {
        {"s1", "s5", "s4", "s2", "s3"},
        {"k1", "k2", "k3", "k5", "k4"},
        {"c1", "c5", "c3", "c2", "c4"},
        {"a1","a1a", "a2", null, null}
    };

    /// <summary>
    /// Only the first NoOfItems columns are filled. ItemOwnedObjects uses two columns per item, at
    /// 2i and 2i+1.
    /// </summary>
    private GameObject[,] ItemDescObjects = new GameObject[4, 15];

    /// <summary>
    /// Two scene object names per item, at columns 2i and 2i+1. For example, shoes item 1 maps to
    /// "shoes_04_L" and "shoes_04_R".
    /// </summary>
    public static string[,] ItemOwnedNames =
    {
        {"shoes_00_L", "shoes_00_R",  "shoes_04_L", "shoes_04_R",  "shoes_03_L", "shoes_03_R",  "shoes_01_L", "shoes_01_R",  "shoes_02_L", "shoes_02_R"},
        {"stick_01", null,  "stick_02", null,  "stick_03", null,  "stick_05", null,  "stick_04", null},
        {"capForGame_00", null, "capForGame_04", null, "capForGame_02", null, "capForGame_01", null, "capForGame_03", null},
        {null, null, null, null, "amulet_02_prev", null, null, null, null, null}
    };

    private GameObject[,] ItemOwnedObjects = new GameObject[4, 15];

    #endregion

    #region Api

    public static bool IsAnyItemOwned(Categories category)
    {
        int owned = PlayerPrefs.GetInt(ItemCategoryPrefsKeys[(int)category], 0);

        // A category whose key was never written reads as 0, so it counts as owning nothing.
        return owned != 0;
    }

    public static bool IsItemOwned(Categories category, Items item)
    {
        int owned = PlayerPrefs.GetInt(ItemCategoryPrefsKeys[(int)category], 0);

        // For item 2 the mask is 1 << 2 = 4; a stored value of 5 (items 0 and 2 owned) gives 5 & 4
        // = 4, which means owned.
        return (owned & (1 << (int)item)) != 0;
    }

    public static void AddItemOwned(Categories category, Items item)
    {
        int owned = PlayerPrefs.GetInt(ItemCategoryPrefsKeys[(int)category], 0);

        // OR-ing keeps earlier purchases, and adding an item twice leaves the mask unchanged.
        PlayerPrefs.SetInt(ItemCategoryPrefsKeys[(int)category], owned | (1 << (int)item));
    }

    public static Items GetItemSelected(Categories category)
    {
        return (Items) PlayerPrefs.GetInt(ItemSelectedPrefsKeys[(int) category], (int)Items.NONE);
    }

    public static void SelectItem(Categories category, Items item)
    {
        // An item that is not owned is ignored and the previous selection is kept.
        if (IsItemOwned(category, item))
        {
            PlayerPrefs.SetInt(ItemSelectedPrefsKeys[(int)category], (int)item);
        }
    }

    public static void UnselectItem(Categories category)
    {
        // Stores 0, which GetItemSelected reads back as the category's first item rather than
        // NONE.
        PlayerPrefs.SetInt(ItemSelectedPrefsKeys[(int)category], 0);
    }

    public static bool IsCurrentOwned()
    {
        return IsItemOwned(m_instance.CurrentCategory, (Items) m_instance.CurrentItem);
    }

    public static void BuyCurrent()
    {
        m_instance.Buy();
    }

    public static void SelectCurrent()
    {
        m_instance.Select();
    }

    public void NextItem()
    {
        int no = NoOfItems[(int) CurrentCategory];

        // Scans forward and skips unavailable slots; if none follows, nothing changes. For
        // example, STICKS at item 3 tries slot 4, which is unavailable, and stays at 3.
        if (CurrentItem < no - 1)
        {
            for (int i = CurrentItem + 1; i < no; ++i)
            {
                if (!Available[(int)CurrentCategory, i])
                {
                    continue;
                }
                
                CurrentItem = i;
                ShowCurrentItem();
                // The item is saved only when the index actually moved.
                PlayerPrefs.SetInt(CurrentItemKey, CurrentItem);
                break;
            }
        }
    }

    public void PrevItem()
    {
        if (CurrentItem > 0)
        {
            for (int i = CurrentItem - 1; i >= 0; --i)
            {
                if (!Available[(int)CurrentCategory, i])
                {
                    continue;
                }
                
                CurrentItem = i;
                ShowCurrentItem();
                PlayerPrefs.SetInt(CurrentItemKey, CurrentItem);
                break;
            }
        }
    }

    public void SelectCategory(Categories category)
    {
        CurrentCategory = category;
        // Item 0 is available in every category, so resetting to it is always valid. Only the
        // category key is written here; the stored item keeps its last value until the next Next
        // or Prev.
        CurrentItem = 0;
        ShowCurrentItem();
        PlayerPrefs.SetInt(CurrentCategoryKey, (int)CurrentCategory);
    }
    #endregion

    #region Internals

    void Awake()
    {
        m_instance = this;

        for (int j = 0; j < 4; ++j)
        {
            for (int i = 0; i < NoOfItems[j]; ++i)
            {
                // Each description starts hidden and is shown only for the current item by
                // ShowCurrentItem.
                ItemDescObjects[j, i] = GameObject.Find("Descriptions/" + ItemDesc[j, i]);
                if (ItemDescObjects[j, i] != null)
                {
                    ItemDescObjects[j, i].SetActiveRecursively(false);
                }

                // Worn objects also start hidden; UpdateOwnedItems later shows the selected pair.
                ItemOwnedObjects[j, i * 2] = GameObject.Find(ItemOwnedNames[j, i * 2]);
                if (ItemOwnedObjects[j, i * 2] != null)
                {
                    ItemOwnedObjects[j, i * 2].SetActiveRecursively(false);
                }

                ItemOwnedObjects[j, i * 2 + 1] = GameObject.Find(ItemOwnedNames[j, i * 2 + 1]);
                if (ItemOwnedObjects[j, i * 2 + 1] != null)
                {
                    ItemOwnedObjects[j, i * 2 + 1].SetActiveRecursively(false);
                }
            }
        }
    }

    void OnEnable()
    {
        Owned.SetActiveRecursively(false);

        CurrentItem = PlayerPrefs.GetInt(CurrentItemKey, 0);
        CurrentCategory = (Categories)PlayerPrefs.GetInt(CurrentCategoryKey, 0);

        // Out-of-range stored values fall back to defaults. For example, a stored item 4 with the
        // MISC category (3 items) becomes 0.
        if (CurrentCategory < 0 || CurrentCategory > Categories.MISC)
        {
            CurrentCategory = Categories.SHOES;
        }

        if (CurrentItem < 0 || CurrentItem >= NoOfItems[(int)CurrentCategory])
        {
            CurrentItem = 0;
        }
        
        UpdateOwnedItems();

        // The preview lookup and the first ShowCurrentItem run only after the end-of-frame wait.
        StartCoroutine(ShowCurrentOnEnable());
    }

    IEnumerator ShowCurrentOnEnable()
    {
        yield return new WaitForEndOfFrame();

        if (m_find)
        {
            m_find = false;

            for (int j = 0; j < 4; ++j)
            {
                for (int i = 0; i < NoOfItems[j]; ++i)
                {
                    // For example, shoes item 1 resolves to "Items/Shoes/shoe04".
                    ItemObjects[j, i] = GameObject.Find("Items/" + ItemCategoryPrefsKeys[j] + "/" + ItemNames[j, i]);
                }
            }
        }
        ShowCurrentItem(); 
    }

    void HideAllItems()
    {
        Owned.SetActiveRecursively(false);

        for (int j = 0; j < 4; ++j)
        {
            for (int i = 0; i < NoOfItems[j]; ++i)
            {
                if (ItemObjects[j, i] != null)
                {
                    ItemObjects[j, i].SetActiveRecursively(false);
                }

                if (ItemDescObjects[j, i] != null)
                {
                    ItemDescObjects[j, i].SetActiveRecursively(false);
                }
            }
        }
    }

    void ShowCurrentItem()
    {
        HideAllItems();

        // The next arrow is hidden at the last index or when the very next slot is unavailable.
        // STICKS item 3 hides it because slot 4 is false.
        if (CurrentItem == NoOfItems[(int) CurrentCategory] - 1)
        {
            ArrowNext.SetActiveRecursively(false);
        }
        else
        {
            if (!Available[(int)CurrentCategory, CurrentItem + 1])
            {
                ArrowNext.SetActiveRecursively(false);
            }
            else
            {
                ArrowNext.SetActiveRecursively(true);
            }
        }

        // Every category's item 0 is available, so any index above 0 has a reachable previous
        // item.
        if (CurrentItem == 0)
        {
            ArrowPrev.SetActiveRecursively(false);
        }
        else
        {
            ArrowPrev.SetActiveRecursively(true);
        }

        // The checkpoint items are consumables. The Owned badge reflects whether any Pots are
        // held, Buy stays visible so they can be bought again, and Select is never offered.
        if (CurrentCategory == Categories.MISC && (CurrentItem == (int)Items.MISC_0_CHECKPOINT || CurrentItem == (int)Items.MISC_1_CHECKPOINT_X5))
        {
            if (ConsumablesCache.Pots > 0)
            {
                Owned.SetActiveRecursively(true);
            }

            ButBuy.SetActiveRecursively(true);
            ButSelect.SetActiveRecursively(false);
        }
        else if (IsItemOwned(CurrentCategory, (Items)CurrentItem))
        {
            Owned.SetActiveRecursively(true);

            ButBuy.SetActiveRecursively(false);
            ButSelect.SetActiveRecursively(true);

            // Points the UIButton's tween at whichever child button is visible.
            ButBuyParent.tweenTarget = ButSelect;
        }
        else
        {
            ButBuy.SetActiveRecursively(true);
            ButSelect.SetActiveRecursively(false);

            ButBuyParent.tweenTarget = ButBuy;
        }

        if (ItemObjects[(int)CurrentCategory, CurrentItem] != null)
        {
            ItemObjects[(int)CurrentCategory, CurrentItem].SetActiveRecursively(true);
        }

        ItemPrice.text = StringHelper.FormatValue(ItemPrices[(int)CurrentCategory, CurrentItem]);

        if (ItemDescObjects[(int)CurrentCategory, CurrentItem] != null)
        {
            ItemDescObjects[(int)CurrentCategory, CurrentItem].SetActiveRecursively(true);
        }
    }

    void UpdateOwnedItems()
    {
        // Hair is turned off first and turned back on only when no cap is selected.
        Hair.SetActiveRecursively(false);

        for (int j = 0; j < 4; ++j)
        {
            for (int i = 0; i < NoOfItems[j] * 2; ++i)
            {
                if (ItemOwnedObjects[j, i] != null)
                {
                    ItemOwnedObjects[j, i].SetActiveRecursively(false);
                }
            }

            // The selected index picks the pair at selected*2 and selected*2+1. For example, cap 3
            // uses columns 6 and 7.
            int selected = (int)GetItemSelected((Categories)j);

            if (selected != (int)Items.NONE)
            {
                if (ItemOwnedObjects[j, selected*2] != null)
                {
                    ItemOwnedObjects[j, selected * 2].SetActiveRecursively(true);
                }

                if (ItemOwnedObjects[j, selected * 2 + 1] != null)
                {
                    ItemOwnedObjects[j, selected * 2 + 1].SetActiveRecursively(true);
                }
            }
            else
            {
                if (j == (int)Categories.CAPS)
                {
                    // wlacz wlosy
                    Hair.SetActiveRecursively(true);
                }
            }
        }
    }

    public void Select()
    {
        // Choosing the sheep magnet while it is already selected toggles it off; anything else
        // goes through SelectItem, which ignores items that are not owned.
        if (CurrentCategory == Categories.MISC && CurrentItem == (int) Items.MISC_2_MAGNET_SHEEP &&
            GetItemSelected(Categories.MISC) == Items.MISC_2_MAGNET_SHEEP)
        {
            UnselectItem(Categories.MISC);
        }
        else
        {
            SelectItem(CurrentCategory, (Items)CurrentItem);
        }

        UpdateOwnedItems();
    }

    public void Buy()
    {
        int price = ItemPrices[(int)CurrentCategory, CurrentItem];

        // If coins are short, nothing is deducted and the get-coins menu on this GameObject opens
        // instead.
        if (ConsumablesCache.Coins >= price)
        {
            ConsumablesCache.Coins -= price;
            
            // The checkpoint purchases add 1 or 5 Pots and never set ownership bits. Every other
            // item becomes owned and is selected at once.
            if (CurrentCategory == Categories.MISC && CurrentItem == (int) Items.MISC_0_CHECKPOINT)
            {
                ++ConsumablesCache.Pots;
            }
            else if (CurrentCategory == Categories.MISC && CurrentItem == (int)Items.MISC_1_CHECKPOINT_X5)
            {
                ConsumablesCache.Pots += 5;
            }
            else
            {
                AddItemOwned(CurrentCategory, (Items)CurrentItem);

                SelectItem(CurrentCategory, (Items)CurrentItem);

                UpdateOwnedItems();
            }
            
            // Refreshes the badge, buttons and price so they reflect the purchase.
            ShowCurrentItem();
        }
        else
        {
            gameObject.GetComponent<MenuOpenGetCoins>().OpenGetCoins();
        }
    }
    #endregion
}
