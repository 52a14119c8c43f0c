/*
 * Opens the phone in the StoryMain scene and checks its open and close animation, its page
 * swiping, its chat icon, how page items are rebuilt, and the clock, date and signal values. Every
 * test starts from Opened, which writes a one-line phone chat script, opens the phone and waits
 * for the animation. Values read through "call" come back as output lines ending in a newline.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PhoneTests
{
    static Game Opened()
    {
        var game = new Game();
        game.Write("Scripts/Phone_Chat_MC.txt", "Mika: Hey");
        return game.Start("load StoryMain", "call PAnimationManager OpenPhone", "wait 1");
    }

    [Fact]
    public void PhoneOpensClosesAndOpensAgainWithItsNestedContent()
    {
        using var game = Opened();
        // An open issued right after a close still leaves the phone hidden below the screen at y
        // -2000.
        Assert.Contains("AppName \"Chat / Call\"", game.Run("screen", "call PAnimationManager ClosePhone", "call PAnimationManager OpenPhone", "wait 1"));
        Assert.False(Game.Object("Pages").activeInHierarchy);
        Assert.Equal(-2000, Game.Object("Phone").transform.position.y);
        Assert.Contains("AppName \"Chat / Call\"", game.Run("call PAnimationManager OpenPhone", "wait 1", "screen"));
        Assert.Equal("Segoe UI", Game.Get<PElementsReference>().TMPText.font.name);
    }

    [Fact]
    public void PagesSlideByOneWidthWithinTheirBounds()
    {
        using var game = Opened();
        var pages = Game.Get<PPageManager>();
        // The state string packs the anchored x, the page index and whether the first page still
        // takes input.
        var state = () => $"{((RectTransform)pages.transform).anchoredPosition.x} {pages.CurrentPage} {pages.transform.GetChild(0).GetComponent<CanvasGroup>().interactable}";
        game.Run("call PPageManager SwipeLeft", "wait 0.5", "call PPageManager SwipeLeft", "wait 0.5");
        // A second left swipe past the last page leaves the pages at one width of 1080 and page 1.
        Assert.Equal("-1080 1 False", state());
        game.Run("call PPageManager SwipeRight", "wait 0.5", "call PPageManager SwipeRight", "wait 0.5");
        Assert.Equal("0 0 True", state());
        Assert.Contains("ArgumentOutOfRangeException", game.Run("call PNagivationHandler GoToPage 9"));
    }

    [Fact]
    public void ChatIconLoadsThePhoneChat()
    {
        using var game = Opened();
        game.Run("click Chat / Call");
        Assert.Equal("Mika", Game.Text("Name"));
    }

    [Fact]
    public void PageItemsRebuildOnAChangedHashSharedParamsFirst()
    {
        using var game = Opened();
        var page = Game.Get<PPageItemManager>();
        var icon = page.GetComponentInChildren<PAppIcon>();
        // Assigning the same items again must not rebuild, so the old icon must still exist.
        page.PageItems = page.PageItems;
        Assert.True(icon);
        var items = ScriptableObject.CreateInstance<PageItemsObj>();
        items.availableSharedData["AppName"] = "Shared";
        items.itemList.Add(new PageOwnerItem { prefab = Game.Object("AppIcon"), extraComponentParams = new() { ["AppName"] = "Extra" }, sharedComponentParams = new() { "AppName" } });
        page.PageItems = items;
        var rebuilt = Assert.Single(page.GetComponentsInChildren<PAppIcon>(true));
        // The shared value replaces the extra value for the same key.
        Assert.Equal("Shared", rebuilt.AppName.text);
        page.DestroySelf();
        // Unity-style object truth is false once an object is destroyed, so all three must be
        // gone.
        Assert.False(page || rebuilt || icon);
    }

    [Fact]
    public void StatusReadsTheClockAndTheSignal()
    {
        using var game = Opened();
        // The clock gives seconds since local midnight, allowed up to 2 s behind now.
        Assert.InRange(int.Parse(game.Run("call PClockManager get_CurrentTimeInSeconds")), DateTime.Now.TimeOfDay.TotalSeconds - 2, DateTime.Now.TimeOfDay.TotalSeconds);
        Assert.Equal((long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalHours, long.Parse(game.Run("call PDateManager get_TimeInHours")));
        var signals = Enumerable.Range(0, 60).Select(_ => game.Run("call PSignalManager get_SignalStrength")).ToList();
        // Over 60 reads the signal strength takes only the values 0 and 1, and both of them occur.
        Assert.Equal(new[] { "0\n", "1\n" }, signals.Distinct().Order());
        Assert.Equal("No Network...", Game.Text("Alert"));
    }
}
