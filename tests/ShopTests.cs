/*
 * Checks buying upgrades and characters in the shop, and that a purchase carries into a round and
 * back out. Test1 grants 10000 coins, and every price below is worked from that figure. BuyItem
 * takes an item index, _ChangeSelected moves the browsed character by the given offset, and
 * _BuyNewModel either buys the browsed character or picks one already owned.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Play
{
    [Fact]
    public void AnUpgradeTakesItsCostAndTheRoundUsesIt()
    {
        // Item 4's first level costs 200, taking 10000 to 9800. PlayerPrefs saves level 1, while
        // the label shows the next level, lvl 2 at 14.25 s, with its cost of 400 and one of three
        // bar cells lit.
        Do("tap ShopManager Test1", "tap ShopManager BuyItem 4", "wait 0.1");
        Assert.Equal(9800, Shop.Money);
        Assert.Equal(1, PlayerPrefs.GetInt("ItemLevel4"));
        Assert.Equal("lvl 2 - 14.25 s", Shop.txtItem[4].text);
        Assert.Equal("400", Shop.txtItemCost[4].text);
        Assert.Equal(new[] { true, false, false }, Shop.bar[4].cells.Select(c => c.enabled));
        Assert.Contains("Upgrade = Characteristic 4", log.ToString());
        Assert.Contains("Ad asked for: upgrade", log.ToString());

        // The egg fills in 14.25 s instead of 15.
        Do("tap MenuController _StartGame", "wait 1.5");
        // The fill is elapsed time over fill time: 1.5 / 14.25 ≈ 0.105, compared with 0.1 at the
        // 15 s base.
        Assert.Equal(1.5f / 14.25f, Get<Image>("EggBar").fillAmount, 2);
    }

    [Fact]
    public void TheLastUpgradeLevelHidesItsButton()
    {
        // Item 0 costs 100, then 200, then 300. After two buys its button still shows; the third
        // takes the coins to 9400 and, as the last level, hides the button and its cost.
        Do("tap ShopManager Test1", "tap ShopManager BuyItem 0", "tap ShopManager BuyItem 0");
        Assert.True(Shop.btnItem[0].gameObject.activeSelf);

        Do("tap ShopManager BuyItem 0");
        Assert.Equal(9400, Shop.Money);
        Assert.False(Shop.btnItem[0].gameObject.activeSelf || Shop.txtItemCost[0].gameObject.activeSelf);
        Assert.False(Shop.btnItem[0].interactable);
    }

    [Fact]
    public void TooFewCoinsBuyNothing()
    {
        // With no coins both the upgrade and the 500-coin character are refused, the upgrade
        // button is left not interactable and character 0 stays picked.
        Do("tap ShopManager BuyItem 0", "tap ShopManager _ChangeSelected 1", "tap ShopManager _BuyNewModel", "wait 0.2");
        Assert.Equal(0, Shop.itemLevel[0]);
        Assert.False(Shop.btnItem[0].interactable);
        Assert.False(Shop.boughtModels[1]);
        Assert.Equal(0, Shop.idModel);
        Assert.Equal("500", Shop.btnBuyText.text);
    }

    [Fact]
    public void ABoughtCharacterIsPickedAndPlaysInTheRound()
    {
        // Character 1 costs 500 and is picked on purchase, which leaves 9500 coins and the label
        // SELECTED.
        Do("tap ShopManager Test1", "tap ShopManager _ChangeSelected 1", "tap ShopManager _BuyNewModel");
        Assert.Equal(9500, Shop.Money);
        Assert.Equal("SELECTED", Shop.btnBuyText.text);

        // Browsing back to character 0 shows SELECT because it is owned but not picked; buying on
        // it picks it, and browsing forward and buying picks 1 again.
        Do("tap ShopManager _ChangeSelected -1");
        Assert.Equal("SELECT", Shop.btnBuyText.text);
        Do("tap ShopManager _BuyNewModel", "tap ShopManager _ChangeSelected 1", "tap ShopManager _BuyNewModel");
        Assert.Equal(1, Shop.idModel);

        // In the round only the picked character's model is shown, starting idle; leaving with 1
        // returns to the shop with ownership and the pick kept.
        Do("tap MenuController _StartGame", "wait 0.1");
        Assert.False(Shown("Character0"));
        Assert.Equal("Idle", Get<Animator>("Character1").state);

        Do("tap GameController _LeaveRound 1");
        Assert.True(Shop.boughtModels[1]);
        Assert.Equal(1, Shop.idModel);

        // Browsed away, then back into the shop: the picked character shows again.
        Do("tap ShopManager _ChangeSelected -1", "tap ShopManager _EnterInShop");
        Assert.Equal("SELECTED", Shop.btnBuyText.text);
        Assert.True(Shop.characterSprite[1].activeSelf && !Shop.characterSprite[2].activeSelf);
    }

    [Fact]
    public void BrowsingWrapsAtBothEnds()
    {
        // Browsing back from 0 wraps to the last character, 2, priced at 1000; browsing forward
        // from 2 wraps to 0, which is owned and picked from the start.
        Do("tap ShopManager _ChangeSelected -1");
        Assert.Equal(2, Shop.idModelSelected);
        Assert.Equal("1000", Shop.btnBuyText.text);
        Assert.True(Shop.price.activeSelf);

        Do("tap ShopManager _ChangeSelected 1");
        Assert.Equal(0, Shop.idModelSelected);
        Assert.Equal("SELECTED", Shop.btnBuyText.text);
        Assert.False(Shop.characterSprite[2].activeSelf);
        Assert.True(Shop.characterSprite[0].activeSelf);
    }

    [Fact]
    public void ALostRoundLeavesItsRecordsInTheShop()
    {
        Drown();
        // The records text uses whole numbers cut from the round's distance and time.
        int distance = (int)GameController.Instance.levelStats.distance, time = (int)Player.totalTime;
        Do("tap GameController _LeaveRound 1", "wait 0.3");
        Assert.True(Shown("Shop"));
        Assert.Equal($"Max pumas : 0\nMax distance : {distance} m\nMax Time : {time} s", Get<Text>("Records").text);
        Assert.InRange(distance, 15, 40);
    }
}
