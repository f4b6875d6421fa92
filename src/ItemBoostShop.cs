/*
 * One shop row for a single boost kind. Start shows the owned count from GameConstan and locks or
 * unlocks the buy button depending on whether a "startBoostN" PlayerPrefs key exists. ShowInfo
 * fills the shared InfoBoost panel with this row's title, icon and a description chosen by kind.
 * ShowPopUpBuy spends gems directly rather than opening a popup. It then refreshes this row's
 * count, the matching in-game boost panel if one exists, and the map top bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBoostShop : MonoBehaviour {
    /// <summary>
    /// infoBoost must carry an InfoBoost component, because ShowInfo reads its title, icon and text
    /// fields.
    /// </summary>
    public GameObject infoBoost, buyPopUp, buttonBuy, iConLock, gemPopup;
    public KindBoost kind_Boost;
    public Image icon;
    public Text title, numberCurrent;
    // Use this for initialization
    void Start()
    {
        // For the three purchasable boosts, only whether the key exists decides the lock; its
        // stored value is never read. BoostHeart only sets its count and leaves the button as the
        // scene built it. Other kinds, such as BoostTimer, fall to default, so their count label
        // keeps its scene text.
        switch (kind_Boost)
        {
            case KindBoost.Boost1:
                // Concatenating with "" turns the int count into label text, so a count of 3 shows
                // as "3".
                numberCurrent.text = "" + GameConstan.GetNumberNotFire();
                if (!PlayerPrefs.HasKey("startBoost1"))
                {
                    // Disabling the Button component stops clicks while the object stays visible;
                    // the swapped sprite is the only visual sign that it is locked.
                    buttonBuy.GetComponent<Button>().enabled = false;
                    buttonBuy.GetComponent<Image>().sprite = Resources.Load<Sprite>("BoostShop/buy-button-disable");
                    iConLock.SetActive(true);
                }
                else
                {
                    // The icon is switched on only in the unlocked branch, so a locked row keeps
                    // the icon's scene state.
                    icon.gameObject.SetActive(true);
                    iConLock.SetActive(false);
                    buttonBuy.GetComponent<Button>().enabled = true;
                    buttonBuy.GetComponent<Image>().sprite = Resources.Load<Sprite>("BoostShop/buy-button-able");
                }
                break;
            case KindBoost.Boost2:
                numberCurrent.text = "" + GameConstan.GetNumberDoubleCoin();
                if (!PlayerPrefs.HasKey("startBoost2"))
                {
                    buttonBuy.GetComponent<Button>().enabled = false;
                    buttonBuy.GetComponent<Image>().sprite = Resources.Load<Sprite>("BoostShop/buy-button-disable");
                    iConLock.SetActive(true);
                }
                else
                {
                    icon.gameObject.SetActive(true);
                    iConLock.SetActive(false);
                    buttonBuy.GetComponent<Button>().enabled = true;
                    buttonBuy.GetComponent<Image>().sprite = Resources.Load<Sprite>("BoostShop/buy-button-able");
                }
                break;
            case KindBoost.Boost3:
                numberCurrent.text = "" + GameConstan.GetNumberFastCook();

                if (!PlayerPrefs.HasKey("startBoost3"))
                {
                    buttonBuy.GetComponent<Button>().enabled = false;
                    buttonBuy.GetComponent<Image>().sprite = Resources.Load<Sprite>("BoostShop/buy-button-disable");
                    iConLock.SetActive(true);
                }
                else
                {
                    icon.gameObject.SetActive(true);
                    iConLock.SetActive(false);
                    buttonBuy.GetComponent<Button>().enabled = true;
                    buttonBuy.GetComponent<Image>().sprite = Resources.Load<Sprite>("BoostShop/buy-button-able");
                }
                break;
            case KindBoost.BoostHeart:
                numberCurrent.text = "" + GameConstan.GetHeart();
                break;
            default:
                break;
        }
    }
    void OnEnable()
    {
    }
    /// <summary>
    /// The panel is activated before its fields are filled, so its OnEnable scale tween starts at
    /// once and the texts change on the same frame.
    /// </summary>
    public void ShowInfo()
    {
        SoundManager.instance.SoundButtonClick();
        infoBoost.SetActive(true);
        InfoBoost info = infoBoost.GetComponent<InfoBoost>();
        info.title.text = title.text;
        info.icon.sprite = icon.sprite;
        RectTransform rect = info.icon.gameObject.GetComponent<RectTransform>();
        // The info icon is sized to the pixel size of the source sprite's texture, so a 128x96
        // texture gives a 128x96 rect.
        rect.sizeDelta = new Vector2(icon.sprite.texture.width, icon.sprite.texture.height);
        switch (kind_Boost)
        {
            // BoostTimer and BoostCustomer have descriptions only here; Start and imageTextBoost
            // ignore them.
            case KindBoost.BoostTimer:
                info.textContent.text = "+30 seconds";
                break;
            case KindBoost.BoostCustomer:
                info.textContent.text = "+3 Customers";
                break;
            case KindBoost.Boost1:
                info.textContent.text = "Never burn your food.";
                break;
            case KindBoost.Boost2:
                info.textContent.text = "Increases Food Profit 2X.";
                break;
            case KindBoost.Boost3:
                info.textContent.text = "Reduce cooking time in half.";
                break;
            // For the heart boost the title is replaced and the description is left empty.
            case KindBoost.BoostHeart:
                info.title.text = "Get a Life!";
                info.textContent.text = "";
                break;
            default:
                break;
        }

    }
    /// <summary>
    /// The price is fixed at 5 gems for 3 units. For example, 7 gems and a count of 0 give a count
    /// of 3 and 2 gems left. With 4 gems the gem popup opens instead. BoostHeart or other kinds
    /// with enough gems match no case, so nothing is bought and no gems are spent.
    /// </summary>
    public void ShowPopUpBuy()
    {
        SoundManager.instance.SoundButtonClick();
        if (GameConstan.GetGem() >= 5)
        {

            switch (kind_Boost)
            {
                case KindBoost.Boost1:
                    GameConstan.AddNumberNotFire(3);
                    GameConstan.AddGem(-5);
                    updateState();
                    // The static instance is null until that panel has been enabled, and a
                    // destroyed instance also tests false, so the refresh only runs when the panel
                    // is live.
                    if (NotFireBoost.instance)
                    {
                        NotFireBoost.instance.Refresh();
                    }
                    // The top bar re-reads coins and gems so that the 5-gem deduction shows
                    // immediately.
                    TopBarMap.instance.updateCoinGem();
                    break;
                case KindBoost.Boost2:
                    GameConstan.AddNumberDoubleCoin(3);
                    GameConstan.AddGem(-5);
                    updateState();
                    if (BoostDoubleCoin.instance)
                    {
                        BoostDoubleCoin.instance.Refresh();
                    }
                    TopBarMap.instance.updateCoinGem();
                    break;
                case KindBoost.Boost3:
                    GameConstan.AddNumberFastCook(3);
                    GameConstan.AddGem(-5);
                    updateState();
                    if (BoostFastCook.instance)
                    {
                        BoostFastCook.instance.Refresh();
                    }

                    TopBarMap.instance.updateCoinGem();
                    break;
                default:
                    break;
            }
        }
        else
        {
            //		go to shopPopup
            TopBarMap.instance.gemPopupShow();
        }
    }
    /// <summary>
    /// OnEnable is empty in this class, so the only effect here is the count relabel. The lock
    /// state from Start is not re-evaluated.
    /// </summary>
    public void updateState()
    {
        OnEnable();
        imageTextBoost();
    }
    /// <summary>
    /// This rewrites only the count label, with the same sources that Start uses.
    /// </summary>
    public void imageTextBoost()
    {
        switch (kind_Boost)
        {
            case KindBoost.Boost1:
                numberCurrent.text = "" + GameConstan.GetNumberNotFire();
                break;
            case KindBoost.Boost2:
                numberCurrent.text = "" + GameConstan.GetNumberDoubleCoin();
                break;
            case KindBoost.Boost3:
                numberCurrent.text = "" + GameConstan.GetNumberFastCook();
                break;
            case KindBoost.BoostHeart:
                numberCurrent.text = "" + GameConstan.GetHeart();
                break;
            default:
                break;
        }
    }
}
