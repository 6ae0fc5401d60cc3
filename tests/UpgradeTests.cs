/*
 * Covers spending tokens on skill points and buying tokens and products through IAP. Zone builds
 * an upgrade zone with its button, labels and bar and switches it on once they are wired, and
 * BuyReceiver sits beside the buy component to record which callback came back last.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BuyReceiver : MonoBehaviour
{
    /// <summary>
    /// Set by OnSuccessBuy or OnFailBuy, private methods that are reached by message name rather
    /// than called directly.
    /// </summary>
    public string Last;
    void OnSuccessBuy() { Last = "success"; }
    void OnFailBuy() { Last = "fail"; }
}

public class UpgradeTests : GameTest
{
    static UpgradeZone Zone(UpgradeZone.eSkill skill)
    {
        GameObject buttonObject = Obj("Button" + skill);
        buttonObject.AddComponent<UIButton>();
        UpgradeSkillButton button = buttonObject.AddComponent<UpgradeSkillButton>();
        button._price = Label("Price");
        button._progress = Label("Progress");
        // The zone stays inactive until its labels, bar, button and skill are set, so its startup
        // code finds them filled.
        UpgradeZone zone = Obj("Zone" + skill, null, false).AddComponent<UpgradeZone>();
        zone._mainLabel = Label("Title");
        // Zone and button share one progress label, so it can be read through either.
        zone._progressionLabel = button._progress;
        zone._frontBar = Obj("Bar").AddComponent<UISprite>();
        zone._button = button;
        zone._skill = skill;
        zone.gameObject.SetActive(true);
        return zone;
    }

    [Fact]
    public void TokensBuySkillPointsUpToTheLevelsCap()
    {
        Boot();
        RunTimeData.Instance.Token = 10;
        UpgradeZone[] zones = System.Enum.GetValues<UpgradeZone.eSkill>().Select(Zone).ToArray();
        Host.Frame(0.02f);
        Assert.Equal(new[] { "START SPEED", "AERODYNAMICS", "STEERING", "ACCELERATION", "MAX SPEED" }, zones.Select(z => z._mainLabel.text));
        // The bar grows 40 per point: 5 points give 200 and 6 give 240, so the full 15-point cap
        // fills 600.
        Assert.Equal(new[] { "5 / 15", "200" }, new[] { zones[0]._progressionLabel.text, zones[0]._frontBar.width.ToString() });

        Tap(zones[0]._button);
        Assert.Equal(9, RunTimeData.Instance.Token);
        Assert.Equal(new[] { "6 / 15", "240" }, new[] { zones[0]._progressionLabel.text, zones[0]._frontBar.width.ToString() });
        // A fresh PlayerProfil reads 6, so the bought point is stored and not only held in memory.
        Assert.Equal(6, new PlayerProfil().Stats.StartSpeed);
        Assert.Contains("id_rookie", PlayGameServices.unlocked);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { "id_newchallenger", "id_risingstar", "id_worldclassskier" }.Select(id => PlayGameServices.steps[id]));

        RunTimeData.Instance.Token = 0;
        // With no tokens the tap leaves max speed at 5.
        Tap(zones[4]._button);
        Assert.Equal(5, RunTimeData.Instance.Profil.Stats.MaxSpeed);

        RunTimeData.Instance.Token = 10;
        // A skill already at the cap of 15 is not raised even with tokens, and after a frame its
        // button is disabled and its progress turns red.
        RunTimeData.Instance.Profil.Stats.Power = 15;
        Tap(zones[3]._button);
        Host.Frame(0.02f);
        Assert.Equal(15, RunTimeData.Instance.Profil.Stats.Power);
        Assert.False(zones[3]._button.GetComponent<UIButton>().isEnabled);
        Assert.Equal(Color.red, zones[3]._progressionLabel.color);
    }

    [Fact]
    public void CapFollowsTheLevelAndCostTheValue()
    {
        Boot();
        RunTimeData.Instance.Profil.Level = PlayerProfil.eLevel.PRO;
        Assert.Equal(30, UpgradeZone.getSkillCap());
        RunTimeData.Instance.Profil.Level = PlayerProfil.eLevel.CHAMPION;
        RunTimeData.Instance.Profil.Stats.Balance = 12;
        RunTimeData.Instance.Profil.Stats.Technical = 4;
        UpgradeZone balance = Zone(UpgradeZone.eSkill.BALANCE), technical = Zone(UpgradeZone.eSkill.TECHNICAL);
        // The champion cap of 50 over the same 600 full width gives 12 per point, so 12 balance
        // points fill 144; the price reads 2 at 12 points and 0 at 4.
        Host.Frame(0.02f);
        Assert.Equal(new[] { "12 / 50", "144", "2", "0" },
            new[] { balance._progressionLabel.text, balance._frontBar.width.ToString(), balance._button._price.text, technical._button._price.text });
    }

    [Fact]
    public void BillingShowsPricesAndAnswersUnpaidUnlessATestMakesItPay()
    {
        IAP.storeProducts.Add(new IAPProduct { productId = "tokens_10", price = "0.99" });
        IAP.storeProducts.Add(new IAPProduct { productId = "tokens_30", price = "1.99" });
        Boot();
        // Index 1 shows the second product's price, 1.99, while the 10-token button shows 0.99.
        Obj("Price").AddComponent<UILabel>().gameObject.AddComponent<TelritiaIAPDisplayPrice>()._index = 1;
        GameObject buy = Obj("Buy", null, false);
        UILabel price = Label("Price", buy);
        IAPBuyTokens tokens = buy.AddComponent<IAPBuyTokens>();
        tokens._tokensGiven = 10;
        buy.SetActive(true);
        GameObject click = Obj("Click");
        BuyReceiver receiver = click.AddComponent<BuyReceiver>();
        TelritiaClickAndBuy clickAndBuy = click.AddComponent<TelritiaClickAndBuy>();
        clickAndBuy._productID = 1;
        Host.Frame(0.02f);
        Assert.Equal("1.99", GameObject.Find("Price").GetComponent<UILabel>().text);
        Assert.Equal("0.99", price.text);

        Tap(tokens);
        Tap(clickAndBuy);
        // Unpaid purchases leave the tokens at 3 and answer fail; once purchasesPay is set the ten
        // tokens arrive, giving 13, an IAP analytics hit with value 0 is sent and product 1 counts
        // as bought.
        Assert.Equal(3, RunTimeData.Instance.Token);
        Assert.Equal("fail", receiver.Last);
        Assert.False(TelritiaTool.IAPManager.IsItemAlreadyBought(1));

        IAP.purchasesPay = true;
        Tap(tokens);
        Tap(clickAndBuy);
        Assert.Equal(13, RunTimeData.Instance.Token);
        Assert.Equal(new[] { "IAP", "0" }, new[] { GoogleUniversalAnalytics.sentHits.Last()["ec"], GoogleUniversalAnalytics.sentHits.Last()["ev"] });
        Assert.Equal("success", receiver.Last);
        Assert.True(TelritiaTool.IAPManager.IsItemAlreadyBought(1));
    }

    [Fact]
    public void BoughtAndRestoredProductsAreRecordedAndReadBack()
    {
        Boot();
        IAP.purchasesPay = true;
        TelritiaTool.IAPManager.purchaseNonConsumableProduct(0, _ => { });
        IAP.restorable.Add("tokens_30");
        TelritiaTool.IAPManager.restorePurchase();
        // Clearing the host and booting again checks that the bought product 0 and the restored
        // tokens_30 are read back from storage, by index and by id.
        Host.Clear();
        Boot();
        Assert.True(TelritiaTool.IAPManager.IsItemAlreadyBought(0));
        Assert.True(TelritiaTool.IAPManager.IsItemAlreadyBought("tokens_30"));
    }
}
