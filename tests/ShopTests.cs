/*
 * Drives the shop through its UI to check skin and background purchases. It covers the cost and
 * first-purchase achievement points, the Buy, Set and Current labels, and the dimmed buy button
 * when points fall short. It also checks what a purchase changes in the scene and the save, and
 * that setting an already bought item is free. Each test opens the shop from the pause menu
 * through ShopWith.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// Points are assigned only after the shop is open; the output of starting and opening the
    /// menus is returned.
    /// </summary>
    string ShopWith(int energyPoints)
    {
        string output = InGame("click Pause Button", "click Pause Shop");
        State.energyPoints = energyPoints;
        return output;
    }

    [Fact]
    public void BuyingASkinTakesItsCostSetsItAndABoughtSkinCanBeSetAgain()
    {
        ShopWith(200);
        Run("click Skin 0");
        Assert.Equal(1.4f, Find<RectTransform>("Skin 0").localScale.x);
        Assert.Contains("Sound: SelectSound", Run("click Skin 3"));
        // Selecting an unbought skin shows its price, here 50 of the 200 points.
        Assert.Equal("Buy:50", TextOf("TextSkins"));
        Assert.Contains("Sound: PurchaseSound", Run("click Button Check Skins"));
        // The cost, then five points for the first-skin achievement.
        Assert.Equal(155, State.energyPoints);
        Assert.Equal("Orange", GameObject.Find("Skin 3").transform.Find("Text").GetComponent<Text>().text);
        Assert.Equal("Current", TextOf("TextSkins"));
        Assert.Equal("Skin 3", Find<SpriteRenderer>("Player Light").sprite.name);
        Assert.NotNull(GameObject.Find("Additional Object"));
        // The chosen skin is written to the save string right away.
        Assert.Contains("<currentSkin>3</currentSkin>", PlayerPrefs.GetString("save"));

        Run("click Skin 0");
        // A bought skin offers Set, which swaps the sprite back at no cost and removes the extra
        // object that skin 3 added.
        Assert.Equal("Set", TextOf("TextSkins"));
        Run("click Button Check Skins");
        Assert.Equal("Skin 0", Find<SpriteRenderer>("Player Light").sprite.name);
        Assert.Null(GameObject.Find("Additional Object"));
        Assert.Equal(155, State.energyPoints);
    }

    [Fact]
    public void WithoutEnoughPointsTheBuyButtonStaysDimmedAndABuyChangesNothing()
    {
        ShopWith(24);
        Run("click Skin 1");
        Assert.False(Find<Button>("Button Check Skins").enabled);
        Assert.True(Find<Image>("Button Check Skins").color.a < 1);
        Assert.Contains("There is no active button", Run("click Button Check Skins"));
        // Called directly, bypassing the disabled button, the handler still takes no points and
        // buys nothing.
        Find<ShopManagerScript>("GameManager").OnSkinBuySet();
        Assert.Equal(24, State.energyPoints);
        Assert.False(SaveManager.Instance.isSkinBought(1));
        Assert.Equal("Skin 0", Find<SpriteRenderer>("Player Light").sprite.name);
    }

    [Fact]
    public void BuyingABackgroundSetsItsMaterialRainAndObstacleSkin()
    {
        ShopWith(200);
        Run("click Background 0");
        Assert.Equal(0.9f, Find<RectTransform>("Background 0").localScale.x);
        Run("click Background 2");
        Assert.Equal("Buy:150", TextOf("TextBackgrounds"));
        Assert.Contains("Sound: PurchaseSound", Run("click Button Check Backgrounds"));
        // The cost, then fifteen points for the first-background achievement.
        Assert.Equal(65, State.energyPoints);
        // While the shop is open the background uses its blurred material; after resuming and
        // playing, the plain one is shown.
        Assert.Equal("Background 2 Blurred", Find<MeshRenderer>("Quad").material.name);
        Assert.NotNull(GameObject.Find("Rain Quad"));
        Run("click Close Shop", "click Resume", "tap", "wait 0.6");
        Assert.Equal("Background 2", Find<MeshRenderer>("Quad").material.name);
        // The first active obstacle uses the skin numbered like the bought background.
        GameObject obstacle = Engine.Active().First(o => o.tag == "Obstacles");
        Assert.Equal("Obstacle 2", obstacle.GetComponent<SpriteRenderer>().sprite.name);

        Run("click Pause Button", "click Pause Shop", "click Background 0");
        Assert.Equal("Set", TextOf("TextBackgrounds"));
        Run("click Button Check Backgrounds");
        // Setting background 0 again removes the rain and keeps the blurred look while the shop is
        // open.
        Assert.Null(GameObject.Find("Rain Quad"));
        Assert.Equal("Background 0 Blurred", Find<MeshRenderer>("Quad").material.name);
    }
}
