// The start: it does what Unity does for the village scene. It builds the scene, runs its frames
// (30 to a second) and passes on touches, which it reads as typed commands.
using UnityEngine;
using System;
using System.Linq;

using Object = UnityEngine.Object;

public class Program
{
    /// <summary>
    /// Shown once at start and as the reply to any empty or unknown command.
    /// </summary>
    const string usage = "commands: tap NAME, hold X SECONDS, wait SECONDS, close, yes, no\n";

    public static void Main()
    {
        // The returned scene isn't kept; commands find objects again by name.
        buildVillage();
        Console.Write(usage);

        string line;
        // Reads until input ends, when ReadLine gives null; each reply is printed before the next
        // line is read.
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(command(line));
        }
    }

    // Builds the village as Unity would load it from its scene; the saved progress comes from PlayerPrefs.
    public static VillageScene buildVillage()
    {
        // The camera starts at x 30 over the player, and createBackground below takes this as the
        // background's rest point.
        GameObject mainCamera = new GameObject("mainCamera");
        mainCamera.transform.position = new Vector3(30.0f, 0.0f, -10.0f);
        mainCamera.AddComponent<Camera>();
        CameraSetting cameraSetting = mainCamera.AddComponent<CameraSetting>();

        Player player = buildPlayer("player", 30.0f);

        GameScene gameScene = new GameObject("gameScene").AddComponent<GameScene>();
        gameScene.player = player.gameObject;
        gameScene.mainCamera = mainCamera;
        gameScene.changeParticle = sprite("changeParticle", "ChangeParticle/0", 0.0f, 0.0f).gameObject;
        gameScene.changeParticle.SetActive(false);
        // startWidthSize and startHeight stay 0, so the map runs from x 0 to 100 with the floor at
        // height 0.
        gameScene.maxWidthSize = 100.0f;

        Player statuePlayer = buildPlayer("statue", 5.0f);
        // The false argument tints the statue's item-0 parts grey.
        statuePlayer.settingImage(0, 0, 0, 0, false);

        VillageUI villageUI = new GameObject("villageUI").AddComponent<VillageUI>();
        // Parented to the camera, so its position is relative to the camera and it moves with the
        // view.
        villageUI.stageSelectButton = sprite("stageSelectButton", "UI/StageSelect", 0.0f, 4.0f, mainCamera.transform).gameObject;
        villageUI.stageSelectButton.SetActive(false);

        GameBackground backgroundVillage = new GameObject("backgroundVillage").AddComponent<GameBackground>();
        // Stage 0 picks Background/0 and takes the tile width 17.78 from the camera setting; this
        // must run before createBackground, which then lays six tiles from x 0 to 88.9.
        backgroundVillage.settingBackgroundImages(0, gameScene, cameraSetting);
        backgroundVillage.createBackground(gameScene.startWidthSize, gameScene.maxWidthSize, gameScene.startHeight, mainCamera.transform);

        VillageScene village = new GameObject("villageScene").AddComponent<VillageScene>();
        village.mainCamera = mainCamera;
        village.gameScene = gameScene.gameObject;
        village.villageUI = villageUI.gameObject;
        village.statuePlayer = statuePlayer.gameObject;
        village.playerObject = player.gameObject;
        village.startTitle = sprite("startTitle", "UI/Title", 0.0f, 3.0f, mainCamera.transform).gameObject;
        village.startTitle.SetActive(false);
        village.endingCredit = sprite("endingCredit", "UI/EndingCredit", 30.0f, -8.0f).gameObject;
        village.endingCredit.AddComponent<EndingCreditControl>();
        village.endingCredit.SetActive(false);

        // Flags stand at x 10, 14, 18 and 22 and keep their colliders on, so a tap on one reaches
        // the touch callbacks.
        village.eggFlag = flag("eggFlag", 10.0f);
        village.equipmentStoreFlag = flag("equipmentStoreFlag", 14.0f);
        village.inappStoreFlag = flag("inappStoreFlag", 18.0f);
        village.boxStoreFlag = flag("boxStoreFlag", 22.0f);

        village.portalAnimation = sprite("portalAnimation", "PortalChange", 0.0f, 0.0f, mainCamera.transform).gameObject;
        village.portalAnimation.AddComponent<PortalChangeAnimation>();
        village.portalAnimation.SetActive(false);

        // Portals 0 to 5 stand from x 40, and the crack portal at x 90 is raised until it opens.
        for (int i = 0; i < 7; ++i)
        {
            VillageScene.SpriteOnOffData images = new VillageScene.SpriteOnOffData();
            images.onSprite = Resources.Load<Sprite>("Portal" + i + "On");
            images.offSprite = Resources.Load<Sprite>("Portal" + i + "Off");
            village.listImages.Add(images);

            // Portals 0 to 5 stand at x 40 plus 7 each (40 to 75); portal 6 is the crack portal.
            // The sprite is loaded again by the off sprite's name, so every portal starts closed.
            SpriteRenderer portal = i < 6 ? sprite("portal" + i, images.offSprite.name, 40.0f + i * 7.0f, 0.0f) : sprite("portal6", images.offSprite.name, 90.0f, 3.0f);
            // The disabled collider keeps raycasts from hitting the portal until something enables
            // it.
            portal.gameObject.AddComponent<BoxCollider2D>().enabled = false;
            village.listPortals.Add(portal.gameObject);
            // Null is stored for portals 0 to 5, so indexes here line up with listPortals.
            village.listPortalAnis.Add(i < 6 ? null : portal.gameObject);
        }
        CrackPortalOpen crackPortalOpen = village.listPortals[6].AddComponent<CrackPortalOpen>();
        crackPortalOpen.glow = sprite("crackGlow", "CrackGlow", 0.0f, 0.0f, village.listPortals[6].transform).gameObject;
        crackPortalOpen.glow.SetActive(false);

        for (int i = 0; i < 3; ++i)
        {
            GameObject light = sprite("portalLight" + i, "PortalLight", 0.0f, 0.0f).gameObject;
            // Scale 0 hides each light while it stays active.
            light.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
            village.listPortalOpenLights.Add(light);
        }

        village.spriteWhiteMaterial = new Material();
        village.openCircle = sprite("openCircle", "OpenCircle", 0.0f, 0.0f);
        // Alpha 0 hides these overlays, yet they still appear in the screen listing with alpha
        // 0.00.
        village.openCircle.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        village.openBlack = sprite("openBlack", "OpenBlack", 0.0f, 0.0f);
        village.openBlack.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        village.portalHand = sprite("portalHand", "Hand", 90.0f, 1.0f);
        village.handBreakImage = Resources.Load<Sprite>("HandBreak");

        village.backgroundVillage = backgroundVillage.gameObject;
        village.backgroundCrack = new GameObject("backgroundCrack");
        // The crack background gets no tiles at this point.
        village.backgroundCrack.AddComponent<GameBackground>();

        for (int i = 0; i < 3; ++i)
        {
            CrackStone stone = sprite("crackStone" + i, "CrackStone", 0.0f, 0.0f).gameObject.AddComponent<CrackStone>();
            // For i 0, 1 and 2 the offsets are (-3, 4), (0, 4) and (3, 4), the distance each stone
            // flies from where it is placed.
            stone.offset = new Vector3((i - 1) * 3.0f, 4.0f, 0.0f);
            stone.gameObject.SetActive(false);
            village.listPortalCrackStones.Add(stone);
        }
        return village;
    }

    static Player buildPlayer(string name, float x)
    {
        Player player = new GameObject(name).AddComponent<Player>();
        player.transform.position = new Vector3(x, -2.0f, 0.0f);
        player.helmet = sprite(name + "Helmet", "Helmet/0", 0.0f, 0.0f, player.transform);
        player.armor = sprite(name + "Armor", "Armor/0", 0.0f, 0.0f, player.transform);
        player.weapon = sprite(name + "Weapon", "Weapon/0", 0.0f, 0.0f, player.transform);
        player.horse = sprite(name + "Horse", "Horse/0", 0.0f, 0.0f, player.transform);
        return player;
    }

    static GameObject flag(string name, float x)
    {
        GameObject flag = sprite(name, "Flag/" + name, x, 0.0f).gameObject;
        flag.AddComponent<BoxCollider2D>();
        return flag;
    }

    static SpriteRenderer sprite(string name, string spriteName, float x, float y, Transform parent = null)
    {
        GameObject spriteObject = new GameObject(name);
        // The parent is set before the local position, so x and y count from the parent, or from
        // the world when the parent is null.
        spriteObject.transform.parent = parent;
        spriteObject.transform.localPosition = new Vector3(x, y, 0.0f);
        SpriteRenderer renderer = spriteObject.AddComponent<SpriteRenderer>();
        renderer.sprite = Resources.Load<Sprite>(spriteName);
        return renderer;
    }

    // Runs one command and returns the screen after it.
    public static string command(string line)
    {
        // Empty entries are dropped, so extra spaces don't matter; an empty line has no first word
        // and gets the usage reply.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        UIControlManager uiControlManager = Singleton<UIControlManager>.Instance;
        switch (words.FirstOrDefault())
        {
            case "tap":
                // GameObject.Find sees only active objects, so hidden ones such as the title count
                // as missing.
                GameObject target = GameObject.Find(words[1]);
                if (target == null)
                {
                    return "no active object " + words[1] + "\n";
                }
                // A tap is a one-frame press at the object's screen point. GameScene sees it too,
                // so the player takes one frame's step toward that side before the release stops
                // it.
                touch(Camera.main.WorldToScreenPoint(target.transform.position), 1);
                break;
            case "hold":
                // X is a screen x, and the press lasts SECONDS times 30 frames, rounded. For
                // example, hold 1 2 presses at x 1 for 60 frames and walks the player right, which
                // is 10 units at speed 5 and 30 frames a second.
                touch(new Vector3(float.Parse(words[1]), 0.0f, 0.0f), (int)Math.Round(float.Parse(words[2]) * 30.0f));
                break;
            case "wait":
                // wait 0.5 runs 15 frames, and wait 0.01 rounds to none.
                runFrames((int)Math.Round(float.Parse(words[1]) * 30.0f));
                break;
            case "close":
                // Close, yes and no act only when the open window set a callback for that button;
                // otherwise the window stays open.
                uiControlManager.onClickClose();
                break;
            case "yes":
                uiControlManager.onClickYes();
                break;
            case "no":
                uiControlManager.onClickNo();
                break;
            default:
                return usage;
        }

        string screen = "";
        // Active objects whose renderer has a sprite each give one line: name, world x and y,
        // sprite name and alpha.
        foreach (SpriteRenderer renderer in Object.FindObjectsOfType<SpriteRenderer>().Where(r => r.sprite != null))
        {
            Vector3 pos = renderer.transform.position;
            screen += $"{renderer.gameObject.name} {pos.x:0.00} {pos.y:0.00} {renderer.sprite.name} {renderer.color.a:0.00}\n";
        }
        // The scene line is the build index of the active scene, which changes after
        // SceneManager.changeScene loads another.
        return screen + "open: " + uiControlManager.openUI + "\ntutorial: " + Singleton<TutorialManager>.Instance.tutorialText
            + "\nscene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + "\n";
    }

    static void touch(Vector3 screenPosition, int frames)
    {
        // The press is held for the given frames, then one frame runs after the release so
        // TouchEvent can see the button go up and end the touch.
        Input.Press(screenPosition);
        runFrames(frames);
        Input.Release();
        runFrames(1);
    }

    static void runFrames(int count)
    {
        for (int i = 0; i < count; ++i)
        {
            MonoBehaviour.RunFrame();
        }
    }
}
