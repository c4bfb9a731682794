using UnityEngine;
using System.IO;
using System.Linq;
using Xunit;

// One test a job, driven through the start's own builder and commands. The engine stand-in is
// static, so every test is in this one class and collection.
public class VillageTests
{
    DataManager data = Singleton<DataManager>.Instance;
    UIControlManager ui = Singleton<UIControlManager>.Instance;

    VillageScene enter(int clearStage, int clearActionStage)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        PlayerPrefs.FilePath = Path.GetTempFileName();
        data.clearStage = clearStage;
        data.clearActionStage = clearActionStage;
        return Program.buildVillage();
    }

    static void run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.command(command);
        }
    }

    static string sprite(GameObject target) => target.GetComponent<SpriteRenderer>().sprite.name;
    /// <summary>
    /// Averages the alpha of every sprite in the background's list, so a set that is half faded
    /// reads as 0.5.
    /// </summary>
    static float alpha(GameObject background) => background.GetComponent<GameBackground>().listSprites.Average(s => s.color.a);

    /// <summary>
    /// The two backgrounds are checked as complements to two decimal places. With villageAlpha 1.0
    /// the village must average 1.0 and the crack 0.0, and an average of 0.996 still passes because
    /// it rounds to 1.00.
    /// </summary>
    static void assertBackgrounds(VillageScene village, float villageAlpha)
    {
        Assert.Equal(villageAlpha, alpha(village.backgroundVillage), 2);
        Assert.Equal(1.0f - villageAlpha, alpha(village.backgroundCrack), 2);
    }
    static int loadedScene() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;

    [Fact]
    public void enteringSetsUpTheVillageFromTheSavedProgress()
    {
        data.clearHelmet.objectIndex = 1;
        data.clearHelmet.imageIndex = 3;
        data.villageStartSize = 2;
        data.noAds = true;
        VillageScene village = enter(2, 3);

        // A tap before any time has passed must open nothing. After a 1.5 second wait the same tap
        // opens the pet inventory.
        run("tap eggFlag");
        Assert.Null(ui.openUI);
        Assert.False(ui.gameUIUp);
        run("wait 1.5", "tap eggFlag");
        Assert.Equal("PetInventory", ui.openUI);
        Assert.True(ui.gameUIUp);
        run("close");

        // With enter(2, 3), portals 0 to 2 must show their On sprite with an enabled collider, and
        // portals 3 to 6 must show Off with a disabled collider.
        for (int i = 0; i < 7; ++i)
        {
            Assert.Equal("Portal" + i + (i <= 2 ? "On" : "Off"), sprite(village.listPortals[i]));
            Assert.Equal(i <= 2, village.listPortals[i].GetComponent<BoxCollider2D>().enabled);
        }
        Assert.Equal("Helmet/3", sprite(GameObject.Find("statueHelmet")));
        Assert.True(village.startTitle.activeSelf && village.endingCredit.activeSelf);
        Assert.Equal(0, (int)data.villageStartSize);
        Assert.Null(GameObject.Find("stageSelectButton"));

        // A later save, (7, 8), is entered, and the stage select button is expected once 0.1
        // seconds have passed.
        enter(7, 8);
        run("wait 0.1");
        Assert.NotNull(GameObject.Find("stageSelectButton"));
    }

    [Fact]
    public void aPortalPlaysItsUnlockEffectOnce()
    {
        data.tutorialVillage = false;
        VillageScene village = enter(2, 2);

        run("wait 3", "tap eggFlag");
        Assert.Null(ui.openUI);
        Assert.Null(Singleton<TutorialManager>.Instance.tutorialText);
        run("wait 7");
        Assert.Equal("Portal2On", sprite(village.listPortals[2]));
        // Saved progress is read through a fresh DataManager rather than the shared instance.
        Assert.Equal(3, (int)new DataManager().clearActionStage);
        Assert.NotNull(Singleton<TutorialManager>.Instance.tutorialText);
        run("tap eggFlag");
        Assert.Equal("PetInventory", ui.openUI);
        run("close");
    }

    [Fact]
    public void theFirstPortalWaitsForThePlayerPastX37()
    {
        VillageScene village = enter(0, 0);

        run("wait 3");
        Assert.Equal(0.0f, village.openBlack.color.a);
        run("hold 5 3");
        Assert.InRange(village.playerObject.transform.position.x, 37.0f, 37.5f);
        Assert.True(village.openBlack.color.a > 0.0f);
        run("wait 10");
        Assert.Equal(1, (int)new DataManager().clearActionStage);
    }

    [Fact]
    public void theCrackPortalDropsAndSwapsTheBackgroundsBack()
    {
        VillageScene village = enter(6, 6);

        run("wait 3");
        assertBackgrounds(village, 0.0f);
        run("wait 5");
        Assert.Equal(-1.03f, village.listPortals[6].transform.position.y, 3);
        Assert.Equal("HandBreak", village.portalHand.sprite.name);
        Assert.Equal(7, (int)new DataManager().clearActionStage);
        assertBackgrounds(village, 1.0f);
    }

    [Fact]
    public void walkingPastX82SwapsTheBackgroundsOnceTheCrackIsReached()
    {
        VillageScene village = enter(6, 7);

        run("hold 5 12");
        assertBackgrounds(village, 0.0f);
        run("hold -5 3", "wait 1");
        assertBackgrounds(village, 1.0f);

        village = enter(5, 6);
        run("hold 5 12");
        Assert.True(village.playerObject.transform.position.x > 82.0f);
        assertBackgrounds(village, 1.0f);
    }

    [Fact]
    public void aShopFlagOpensItsWindowAndClosingRefreshesThePlayer()
    {
        data.gold = 120;
        data.helmet.imageIndex = 0;
        enter(0, 1);

        run("wait 2", "tap eggFlag", "tap equipmentStoreFlag");
        Assert.Equal("PetInventory", ui.openUI);
        // What the pet window would change.
        data.helmet.imageIndex = 4;
        run("close");
        Assert.Null(ui.openUI);
        Assert.Equal("Helmet/4", sprite(GameObject.Find("playerHelmet")));
        Assert.Equal(120, ui.gold);
        run("tap inappStoreFlag");
        Assert.Equal("InappStore", ui.openUI);
        run("close");
        Assert.Null(ui.openUI);
    }

    [Fact]
    public void anOpenPortalAsksAndYesLoadsItsStage()
    {
        data.tutorialVillage = false;
        enter(2, 3);

        run("wait 2", "tap portal3");
        Assert.Null(ui.openUI);
        run("tap portal1");
        Assert.Equal("Do you go to Stage2?", ui.openUI);
        // Answering no closes the question. After the second tap, yes still leaves scene 0 loaded
        // until the two-second wait, after which stage 2 is loaded and recorded as oldStage.
        run("no", "wait 2", "tap portal1", "yes");
        Assert.Equal(0, loadedScene());
        Assert.True(new DataManager().tutorialVillage);
        run("wait 2");
        Assert.Equal(2, loadedScene());
        Assert.Equal(2, Singleton<SceneManager>.Instance.oldStage);

        enter(6, 7);
        run("wait 2", "tap portal6");
        Assert.Equal("Do you go to Crack stage?", ui.openUI);
        run("no");
    }
}
