/*
 * Runs a reward claim popup with a one-item layout and a two-item layout, held as a singleton set
 * in Init. Each Show method fills the single layout from an icon path and a label, or the two-item
 * layout from claimList, then plays the ClaimPanel tween. The first-purchase path unlocks a reward
 * bat, grants gold and queues both rewards, and the claim button shows any queued pair before it
 * closes. The fly and fill rewards set both TimeFreezer flags, and closing clears them and runs a
 * stored callback once.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using GameDataEditor;
/// <summary>
/// Holds the label and Resources sprite path for one entry in the two-item layout.
/// </summary>
public class ClaimItem
{
    public string itemName;
    public string itemSpritePath;
}
public class ClaimPanelController : ViewPanel {

    /// <summary>
    /// Set by the first Init only, so Get returns null until then.
    /// </summary>
    private static ClaimPanelController instance;

    [SerializeField]
    private GameObject singleGood;
    [SerializeField]
    private GameObject twoGoods;
    [SerializeField]
    private Button claimBtn;

    [SerializeField]
    private TimeFreezer timeFreezer;

    [SerializeField]
    private Image singleGoodIcon;
    [SerializeField]
    private Text singleGoodText;

    [SerializeField]
    private Image twoGoodsImage1;
    [SerializeField]
    private Text twoGoodsText1;
    [SerializeField]
    private Image twoGoodsImage2;
    [SerializeField]
    private Text twoGoodsText2;

    /// <summary>
    /// Holds the pending pair for the two-item layout. InitFirstShowItem fills it with gold first
    /// and the bat second, and it is emptied after display.
    /// </summary>
    private List<ClaimItem> claimList = new List<ClaimItem>();

    [SerializeField]
    private int firstPurchaseRewardGold = 50000;
    [SerializeField]
    private string firstPurchaseRewardGood = "bat12";

    /// <summary>
    /// These three paths are loaded with Resources.Load&lt;Sprite&gt;.
    /// </summary>
    private string cashIconPath = "Cash/cash1";

    private string regretPath = "Icon/reset";

    private string revisePath = "Icon/revise";

    /// <summary>
    /// An optional action that the claim button runs once when the panel closes. Only
    /// ShowFlyRewardClaim sets it.
    /// </summary>
    private System.Action claimCallback;

    private bool hasFirstPurchase;
    public static ClaimPanelController Get()
    {
        return instance;
    }

    public override void Init()
    {
        if (instance == null)
        {
            instance = this;
        }
        claimBtn.onClick.AddListener(OnBtnClick_Claim);
    }

    void InitFirstShowItem()
    {
        // The reward bat is marked unlocked and its item recorded before UIController refreshes
        // the item panel at the end.
        GDEBatData data = Main.Sington().GetBatData(firstPurchaseRewardGood);
        data.isunlcok = true;
        Main.SellUnlockItems(data.unLockItem);
        ClaimItem gold = new ClaimItem();
        // The gold label is the amount as plain text, so 50000 becomes "50000".
        gold.itemName = firstPurchaseRewardGold.ToString();
        gold.itemSpritePath = cashIconPath;
        ClaimItem bat = new ClaimItem();
        bat.itemName = data.batname;
        bat.itemSpritePath = data.unLockItem.firstPurchaseIcon;
        // The order matters: ShowTwoGoodClaimPanel puts index 0 in the first slot and index 1 in
        // the second.
        claimList.Add(gold);
        claimList.Add(bat);
        UIController.Get().RefreshUserGold(firstPurchaseRewardGold);
        UIController.Get().RefreshItemPanel();
    }

    public void ShowWatchAdsReward(int number)
    {
        Show();
        singleGood.SetActive(true);
        twoGoods.SetActive(false);
        singleGoodIcon.sprite = Resources.Load<Sprite>(cashIconPath);
        singleGoodIcon.SetNativeSize();
        singleGoodText.text = string.Format("{0}",number);
        eeGames.Widget.UITween.ShowTween("ClaimPanel");
    }

    public void ShowSigleGoodClaimPanel(GDEUnLockItemData data)
    {
        Show();
        singleGood.SetActive(true);
        twoGoods.SetActive(false);
        singleGoodIcon.sprite = Resources.Load<Sprite>(data.firstPurchaseIcon);
        singleGoodIcon.SetNativeSize();
        singleGoodText.text = data.info;
        eeGames.Widget.UITween.ShowTween("ClaimPanel");
    }

    public void ShowBuyFillGood(int type)
    {
		// Both flags stay true until OnBtnClick_Claim resets them on close.
		timeFreezer.alwaysFreeze = true;
		timeFreezer.alwaysUnFreeze = true;
        ClaimItem item = new ClaimItem();
        // A type of 0 selects the hits reward, and any other value selects the adjustment reward.
        if (type == 0)
        {
            item.itemName = "∞ HITS";
            item.itemSpritePath = regretPath;
        }
        else
        {
            item.itemName = string.Format("∞ {0}", "sec. ADJUSTMENT");
            item.itemSpritePath = revisePath;
        }
        Show();
        singleGood.SetActive(true);
        twoGoods.SetActive(false);
        singleGoodIcon.sprite = Resources.Load<Sprite>(item.itemSpritePath);
        singleGoodIcon.SetNativeSize();
        singleGoodText.text = item.itemName;
        eeGames.Widget.UITween.ShowTween("ClaimPanel");
    }

    public void ShowFlyRewardClaim(int type,int cashnumber = 0,System.Action callback = null)
    {
		timeFreezer.alwaysFreeze = true;
		timeFreezer.alwaysUnFreeze = true;
        // Replaces any earlier callback that has not yet run.
        claimCallback = callback;
        ClaimItem item = new ClaimItem();
        // A type of 0 shows cashnumber with the cash icon, 1 shows the 3-hit reward, and any other
        // value shows the 30-second adjustment. cashnumber is ignored unless type is 0.
        if (type == 0)
        {
            item.itemName = string.Format("{0}",cashnumber);
            item.itemSpritePath = cashIconPath;
        }
        else if(type == 1)
        {
            item.itemName = string.Format("{0}", "3 HITS");
            item.itemSpritePath = regretPath;
        }else 
        {
            item.itemName = string.Format("{0}", "30-sec. ADJUSTMENT");
            item.itemSpritePath = revisePath;
        }
        Show();
        singleGood.SetActive(true);
        twoGoods.SetActive(false);
        singleGoodIcon.sprite = Resources.Load<Sprite>(item.itemSpritePath);
        singleGoodIcon.SetNativeSize();
        singleGoodText.text = item.itemName;
        eeGames.Widget.UITween.ShowTween("ClaimPanel");
    }

    public void SetFirstPurchaseShow()
    {
        InitFirstShowItem();
        // InitFirstShowItem always grants and queues the rewards. The pair is shown now only when
        // UIController asks for it; otherwise it stays in claimList until a claim click.
        if(UIController.Get().NeedOpenFirstPurchaseReward())
        {
            ShowTwoGoodClaimPanel();
        }        
    }

    public void ShowTwoGoodClaimPanel()
    {
        Show();
        singleGood.SetActive(false);
        twoGoods.SetActive(true);
        // Needs at least two queued items, because indexes 0 and 1 are read directly.
        twoGoodsImage1.sprite = Resources.Load<Sprite>(claimList[0].itemSpritePath);
		twoGoodsImage1.SetNativeSize();
        twoGoodsText1.text = claimList[0].itemName;
        twoGoodsImage2.sprite = Resources.Load<Sprite>(claimList[1].itemSpritePath);
        twoGoodsImage2.SetNativeSize();
        twoGoodsText2.text = claimList[1].itemName;
        eeGames.Widget.UITween.ShowTween("ClaimPanel");
        // Cleared after display so the next claim click closes the panel instead of showing the
        // pair again.
        claimList.Clear();
    }

    void OnBtnClick_Claim()
    {
        // A queued pair takes the click instead of closing, so a first-purchase pair queued while
        // another reward is open is shown next.
        if(claimList.Count != 0)
        {
            ShowTwoGoodClaimPanel();
            return;
        }
        if (claimCallback != null)
        {
            claimCallback();
            // Cleared after the call so a later close does not run it again.
            claimCallback = null;
        }
        Hide();
		timeFreezer.alwaysFreeze = false;
		timeFreezer.alwaysUnFreeze = false;
    }
}
