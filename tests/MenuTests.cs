/*
 * Drives the main menu through Play and checks MainManu's panels, coin total, level unlocking, gun
 * shop, sound setting, links and ad calls. One helper lists unlocked level indices, and the other
 * names the open panels in a fixed order, so an expected string also fixes which panels show
 * together. Going to a level and back with HomeButten reopens the menu, which is how the tests
 * make it pick up PlayerPrefs changed mid-test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    static int[] UnlockedLevels()
    {
        // A level counts as unlocked when its button is interactable, and ten buttons are checked.
        return Enumerable.Range(0, 10).Where(i => Play.Manu.LevelsButton[i].interactable).ToArray();
    }

    static string OpenPanels()
    {
        MainManu menu = Play.Manu;
        GameObject[] panels = { menu.MainPanal, menu.GunSelectionPanal, menu.LevalSelectionPanal, menu.SettingPanal, menu.QuitPanal, menu.LodingPanal };
        return string.Join(" ", panels.Where(panel => panel.activeSelf).Select(panel => panel.name));
    }

    [Fact]
    public void OpeningTheMenuAddsCoinsAndUnlocksLevelButtonsUpToLevelsCompleted()
    {
        Play.Menu();
        Assert.Equal("500", Play.Manu.TotalCoins.text);
        Assert.Equal(new[] { 0 }, UnlockedLevels());
        Assert.True(Play.Manu.NextBtn.activeSelf);
        Assert.False(Play.Manu.Lock.activeSelf);
        Assert.False(Play.Manu.GunPrice.gameObject.activeSelf);

        PlayerPrefs.SetInt("LevelsCompleted", 2);
        Play.Then("levelselection 0", "wait 0.1", "HomeButten", "wait 0.1");
        // Reopening the menu added another 500, and LevelsCompleted 2 unlocks buttons 0 to 2.
        Assert.Equal("1000", Play.Manu.TotalCoins.text);
        Assert.Equal(new[] { 0, 1, 2 }, UnlockedLevels());
    }

    [Fact]
    public void BrowsingGunsStopsAtEitherEndAndShowsPriceAndLockOfAGunNotBought()
    {
        Play.Menu("Play", "GunSelectBtn Prev", "wait 0.1");
        Assert.True(Play.Manu.Guns[0].activeSelf);

        Play.Then("GunSelectBtn Next", "wait 0.1");
        MainManu menu = Play.Manu;
        Assert.Equal(new[] { 1 }, Enumerable.Range(0, 6).Where(i => menu.Guns[i].activeSelf));
        Assert.Equal("500", menu.GunPrice.text);
        Assert.True(menu.Lock.activeSelf && menu.BuyBtn.activeSelf && menu.GunPrice.gameObject.activeSelf);
        // Gun 1 is not bought yet, so its price of 500, the lock and the buy button show, and
        // NextBtn hides.
        Assert.False(menu.NextBtn.activeSelf);

        // Five more Next presses from gun 1 stop at the last of six guns, index 5, priced 2500.
        Play.Then("GunSelectBtn Next", "GunSelectBtn Next", "GunSelectBtn Next", "GunSelectBtn Next", "GunSelectBtn Next", "wait 0.1");
        Assert.Equal(new[] { 5 }, Enumerable.Range(0, 6).Where(i => menu.Guns[i].activeSelf));
        Assert.Equal("2500", menu.GunPrice.text);
    }

    [Fact]
    public void BuyingAGunTakesItsPriceAndUnlocksItOnlyWithEnoughCoins()
    {
        // The 500 coins buy gun 1 exactly: the total drops to 0, and its flag is stored under
        // Gun2, one above its index.
        Play.Menu("Play", "GunSelectBtn Next", "BuyGun", "wait 0.1");
        MainManu menu = Play.Manu;
        Assert.Equal("0", menu.TotalCoins.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Gun2"));
        Assert.True(menu.NextBtn.activeSelf);
        Assert.False(menu.Lock.activeSelf || menu.BuyBtn.activeSelf);

        // With 0 coins gun 2 can't be bought, so nothing is taken, no Gun3 key is written and the
        // lock stays.
        Play.Then("GunSelectBtn Next", "BuyGun", "wait 0.1");
        Assert.Equal("0", menu.TotalCoins.text);
        Assert.False(PlayerPrefs.HasKey("Gun3"));
        Assert.True(menu.Lock.activeSelf);
    }

    [Fact]
    public void PanelButtonsMoveBetweenPanelsAndCallTheirAds()
    {
        (string click, string panels, string ads)[] steps =
        {
            ("Play", "GunSelectionPanal", "smart banner at top|interstitial"),
            ("NextButten", "LevalSelectionPanal", "interstitial"),
            ("BackButten", "GunSelectionPanal", "smart banner at top"),
            ("BackButten", "MainPanal", "banner at top"),
            ("BackButten", "QuitPanal", "smart banner at top"),
            ("NoButten", "MainPanal", "banner at top"),
            ("Setting", "SettingPanal", "smart banner at top"),
            ("BackButten", "MainPanal", "banner at top"),
            ("Quit", "MainPanal QuitPanal", "smart banner at top|interstitial"),
            ("HomeButten", "MainPanal", ""),
        };
        Play.Menu();
        foreach ((string click, string panels, string ads) in steps)
        {
            // Printed captures one click's console output; the ad lines lose their prefix and are
            // joined with a bar, so each step compares as one tuple that keeps the click name in
            // failure messages.
            string printed = Play.Printed(click).Replace("Ad: ", "").Trim().ReplaceLineEndings("|");
            Assert.Equal((click, panels, ads), (click, OpenPanels(), printed));
        }

        Play.Then("Quit", "YesButten");
        // YesButten on the quit panel must reach the engine's quit call.
        Assert.True(EngineHost.QuitCalled);
    }

    [Fact]
    public void PickingAnUnlockedLevelLoadsItAndALockedOneDoesNothing()
    {
        Play.Menu();
        PlayerPrefs.SetInt("LevelsCompleted", 2);
        Play.Then("levelselection 0", "wait 0.1", "HomeButten", "wait 0.1");

        // Level 3 is still locked, so its button neither shows loading nor leaves menu scene 1.
        Play.Then("levelselection 3", "wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal("MainPanal", OpenPanels());

        Play.Then("levelselection 2");
        // An unlocked level first shows the loading panel over the main panel, and then scene 2
        // loads with level 2's target of four.
        Assert.Equal("MainPanal LodingPanal", OpenPanels());
        Play.Then("wait 0.1");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(2, MainManu.currentLevel);
        Assert.Equal("00/4", Play.Game.AnimalCountText.text);
    }

    [Fact]
    public void SoundSettingMutesOrUnmutesTheNextLevelsAudio()
    {
        Play.Menu("Setting", "soundOn");
        // The soundOn button stores Sound 1 and swaps to the soundoff icon, and the next level
        // then mutes every AudioSource.
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.False(Play.Manu.soundon.activeSelf);
        Assert.True(Play.Manu.soundoff.activeSelf);
        Play.Then("levelselection 0", "wait 0.1");
        Assert.All(Object.FindObjectsOfType<AudioSource>(), source => Assert.True(source.mute));

        Play.Then("HomeButten", "wait 0.1", "Setting", "soundOn", "soundOff");
        // soundOff stores 0, and the next level's sources play unmuted.
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.True(Play.Manu.soundon.activeSelf);
        Play.Then("levelselection 0", "wait 0.1");
        Assert.All(Object.FindObjectsOfType<AudioSource>(), source => Assert.False(source.mute));
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        Play.Menu();
        string printed = Play.Printed("RateUSButten", "MoreButten", "PrivacyButten");
        Assert.Contains("details?id=com.example.huntinggame", printed);
        Assert.Contains("developer?id=SampleDeveloper", printed);
        Assert.Contains("privacy-policy-for-users.html", printed);
    }

    [Fact]
    public void RewardedVideoSetsRewardx2InALevelAndClearsItInTheMenu()
    {
        Play.Level(0);
        // In a level, RewAdMob sets Rewardx2 even while printing that no rewarded video is ready;
        // the same call from the menu clears it.
        Assert.Contains("no rewarded video", Play.Printed("RewAdMob"));
        Assert.True(GameManager.Rewardx2);
        Play.Then("HomeButten", "wait 0.1", "RewAdMob");
        Assert.False(GameManager.Rewardx2);
    }
}
