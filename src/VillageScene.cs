/*
 * Runs the village hub: Start caches scene components, builds the crack background hidden,
 * registers touch callbacks with touch off for 1.5 s, starts the flag bobbing and sets portals,
 * statue and title from saved progress in DataManager. Each frame, Update either blocks all input
 * while stageOpenAction is set, or checks for a pending portal opening, dispatches touches and
 * crossfades the village and crack backgrounds around x 82. initPortals marks a portal whose
 * opening has not been shown yet, and openPortalCheck plays it through openPortalAction or
 * openLastPortalAction, which bump clearActionStage and save. Flag taps open store UIs, and portal
 * taps ask for confirmation and then change scene through startAction.
 */
using UnityEngine;
using System.Collections.Generic;

using DG.Tweening;
using System.Collections;

using CodeStage.AntiCheat.ObscuredTypes;

public class VillageScene : MonoBehaviour
{
    public GameObject mainCamera;
    CameraSetting cameraComponent;

    public GameObject gameScene;                        //GameScene에 플레이어 기능 부분 있음
    GameScene gameSceneComponent;                       //gameScene의 GameScene Component 부분

    public GameObject villageUI;                         //VillageScene에서 사용할 UI 스크립트 있는 오브젝트
    VillageUI villageUIComponent;                       //villageUI의 VillageUI Component 부분

    public GameObject statuePlayer;
    Player statuePlayerComponent;

    public GameObject startTitle;
    public GameObject endingCredit;

    public GameObject eggFlag;
    public GameObject equipmentStoreFlag;
    public GameObject inappStoreFlag;
    public GameObject boxStoreFlag;

    public GameObject portalAnimation;
    PortalChangeAnimation portalAnimationComponent;

    /// <summary>
    /// One sprite pair per portal: initPortals shows offSprite when the portal is locked and
    /// onSprite once its opening has been played.
    /// </summary>
    [System.Serializable]
    public struct SpriteOnOffData
    {
        public Sprite onSprite;
        public Sprite offSprite;
    }
    /// <summary>
    /// listPortals, listPortalAnis and listImages are read in parallel by portal index, so the
    /// other two need at least listPortals.Count entries. listPortalAnis entries may be null,
    /// except the last, which is used without a null check.
    /// </summary>
    public List<GameObject>         listPortals         = new List<GameObject>();
    public List<GameObject>         listPortalAnis      = new List<GameObject>();
    public List<SpriteOnOffData>    listImages          = new List<SpriteOnOffData>();

    /// <summary>
    /// Placed at the opening portal and scaled up one after another in openPortalAction, then
    /// deactivated at its end.
    /// </summary>
    public List<GameObject>         listPortalOpenLights = new List<GameObject>();

    public Material spriteWhiteMaterial;
    public SpriteRenderer openCircle;                        //차원문 오픈시 원
    public SpriteRenderer openBlack;
    public SpriteRenderer portalHand;
    public Sprite handBreakImage;

    public GameObject               backgroundVillage;
    GameBackground                  backgroundVillageComponent;
    public GameObject               backgroundCrack;
    GameBackground                  backgroundCrackComponent;

    /// <summary>
    /// Each stone is sent toward the last portal during openLastPortalAction and stopped 4.5 s
    /// later.
    /// </summary>
    public List<CrackStone>         listPortalCrackStones = new List<CrackStone>();

    public GameObject playerObject;

    /// <summary>
    /// True while the crack background is shown because the player is past x 82, so the fades in
    /// Update fire once per crossing and not every frame.
    /// </summary>
    bool backgroundChangeState = false;
    /// <summary>
    /// Portal whose opening is still to be played, set by initPortals and cleared only at the end
    /// of openPortalAction.
    /// </summary>
    SpriteRenderer openTargetPortal = null;
    /// <summary>
    /// Pending-opening flag, set by initPortals and cleared by openPortalCheck as it starts a
    /// sequence.
    /// </summary>
    bool openState = false;

    TouchEvent touchEvent;

    /// <summary>
    /// While true, Update blocks all input and skips everything else. It is set by openPortalCheck
    /// and by the Yes branch of onStageStart, and cleared at the end of both opening coroutines.
    /// </summary>
    bool stageOpenAction = false;

    UIControlManager uiControlManager;
    SoundManager soundManager;
    TutorialManager tutorialManager;

    /// <summary>
    /// Returns the handler created in Start, so it is null before Start has run.
    /// </summary>
    public TouchEvent getTouchEvent()
    {
        return touchEvent;
    }

    void Start()
    {
        Percent.CrossPromotion.addShowAdsToQueue();
        Percent.CrossPromotion.showPrivacyWindow(true);

        soundManager = Singleton<SoundManager>.Instance;
        uiControlManager = Singleton<UIControlManager>.Instance;
        tutorialManager = Singleton<TutorialManager>.Instance;

        cameraComponent = mainCamera.GetComponent<CameraSetting>();
        gameSceneComponent = gameScene.GetComponent<GameScene>();
        villageUIComponent = villageUI.GetComponent<VillageUI>();
        statuePlayerComponent = statuePlayer.GetComponent<Player>();
        portalAnimationComponent = portalAnimation.GetComponent<PortalChangeAnimation>();

        backgroundVillageComponent = backgroundVillage.GetComponent<GameBackground>();

        backgroundCrackComponent = backgroundCrack.GetComponent<GameBackground>();
        // The crack background is built with index -1 and faded to alpha 0 at once, so it starts
        // invisible until Update's crossfade or the last-portal sequence shows it.
        backgroundCrackComponent.settingBackgroundImages(-1, gameSceneComponent, cameraComponent);
        backgroundCrackComponent.createBackground(gameSceneComponent.startWidthSize, gameSceneComponent.maxWidthSize, gameSceneComponent.startHeight, mainCamera.transform);
        backgroundCrackComponent.allSpritesFade(0.0f, 0.0f);

        touchEvent = new TouchEvent();
        touchEvent.setTouchBegan(onTouchBegan);
        touchEvent.setTouchMoved(onTouchMoved);
        touchEvent.setTouchEnded(onTouchEnded);
        // Starts disabled; touchStart turns it on 1.5 s later, so taps during the scene's first
        // moments are ignored.
        touchEvent.setEnabled(false);

        if (Singleton<DataManager>.Instance.clearStage >= 7)         //크랙던전 깨면
        {
            villageUIComponent.settingStageSelectButton();                          //스테이지이동 버튼 활성화
        }

        // initPortals reads clearStage and clearActionStage and may set openState, which the first
        // Update then acts on.
        initFlags();
        initPortals();
        initStatue();
        initStartSizeObjects();

        Singleton<MopubCommunicator>.Instance.startLoadAd(Singleton<DataManager>.Instance.noAds);

        // With noAds set, the game UI is raised after 0.5 s by gameUIUP.
        if (Singleton<DataManager>.Instance.noAds == true)
        {
            StartCoroutine(gameUIUP());
        }

        StartCoroutine(touchStart());
    }
    IEnumerator gameUIUP()
    {
        yield return new WaitForSeconds(0.5f);

        Singleton<UIControlManager>.Instance.upGameUI();
    }

    IEnumerator touchStart()
    {
        yield return new WaitForSeconds(1.5f);

        touchEvent.setEnabled(true);
    }

    void Update()
    {
        // Runs every frame of a sequence, clearing input axes and disabling both this handler and
        // GameScene's, so no tap or axis input reaches the player or village objects.
        if (stageOpenAction == true)
        {
            Input.ResetInputAxes();
            touchEvent.setEnabled(false);
            gameSceneComponent.getTouchEvent().setEnabled(false);
            return;
        }

        openPortalCheck();

        touchEvent.touchUpdate();

        // Example: once clearStage is 6 or more, a player moving from x 81.9 to 82.1 fades the
        // village out and the crack in over 1 s. Walking back to 82.0 or below reverses the fades.
        if (Singleton<DataManager>.Instance.clearStage >= 6)
        {
            if (playerObject.transform.position.x > 82.0f && backgroundChangeState == false)
            {
                backgroundVillageComponent.allSpritesFade(0.0f, 1);
                backgroundCrackComponent.allSpritesFade(1, 1);

                backgroundChangeState = true;
            }
            else if (playerObject.transform.position.x <= 82.0f && backgroundChangeState == true)
            {
                backgroundVillageComponent.allSpritesFade(1, 1);
                backgroundCrackComponent.allSpritesFade(0.0f, 1);

                backgroundChangeState = false;
            }
        }

        // Tracks the camera every frame, whichever background is visible.
        backgroundCrackComponent.moveBackground(mainCamera.transform.position);
    }

    /// <summary>
    /// For each portal index i, which is stage i + 1: if i &gt; clearStage the portal is locked.
    /// Otherwise, if i + 1 &gt; clearActionStage, it becomes the opening target and keeps its
    /// current sprite. If not, it is shown as open. Example: clearStage 2 and clearActionStage 2
    /// give indices 0 and 1 open, index 2 as target and 3 onward locked. If several indices
    /// qualify, the highest one is the target.
    /// </summary>
    void initPortals()
    {
        DataManager dataManager = Singleton<DataManager>.Instance;

        int length = listPortals.Count;
        for (int i = 0; i < length; ++i)
        {
            if (i > dataManager.clearStage)
            {
                listPortals[i].GetComponent<SpriteRenderer>().sprite = listImages[i].offSprite;
                listPortals[i].GetComponent<BoxCollider2D>().enabled = false;

                if (listPortalAnis[i] != null)
                {
                    listPortalAnis[i].SetActive(false);
                }
            }
            else
            {
                if ((i + 1) > dataManager.clearActionStage)
                {
                    openTargetPortal = listPortals[i].GetComponent<SpriteRenderer>();
                    openState = true;
                }
                else
                {
                    listPortals[i].GetComponent<SpriteRenderer>().sprite = listImages[i].onSprite;
                    listPortals[i].GetComponent<BoxCollider2D>().enabled = true;

                    if (listPortalAnis[i] != null)
                    {
                        listPortalAnis[i].SetActive(true);
                    }

                    // An already opened last portal is put straight into its open state at y
                    // -1.03, the height openLastPortalAction sinks it to, and the hand shows its
                    // broken sprite.
                    if (i == (length - 1))
                    {
                        listPortalAnis[i].GetComponent<CrackPortalOpen>().onPortal();

                        Vector3 pos = listPortalAnis[i].transform.position;
                        pos.y = -1.03f;
                        listPortalAnis[i].transform.position = pos;
                        portalHand.sprite = handBreakImage;
                    }
                }
            }
        }
    }

    void initStatue()
    {
        DataManager dataManager = Singleton<DataManager>.Instance;
        // The statue is reskinned only when helmet objectIndex is above 0; otherwise it keeps its
        // default look.
        if (dataManager.clearHelmet.objectIndex > 0)
        {
            statuePlayerComponent.settingImage(dataManager.clearHelmet.imageIndex, dataManager.clearArmor.imageIndex, dataManager.clearWeapon.imageIndex, dataManager.clearHorse.imageIndex, false);
        }
    }

    void initStartSizeObjects()
    {
        DataManager dataManager = Singleton<DataManager>.Instance;
        // 1 shows the title, and 2 shows it and also starts the ending credits. Resetting to 0
        // means the next village entry skips both unless the value is set again.
        if (dataManager.villageStartSize == 1)
        {
            startTitle.SetActive(true);
        }
        else if (dataManager.villageStartSize == 2)
        {
            startTitle.SetActive(true);
            endingCredit.GetComponent<EndingCreditControl>().startAction();
        }
        dataManager.villageStartSize = 0;

    }

    /// <summary>
    /// The last portal opens at once, the first waits until the player passes x 37, and any other
    /// opens at once. Each branch clears openState, so a single coroutine starts per pending
    /// opening.
    /// </summary>
    void openPortalCheck()
    {
        if (openState == false)
        {
            return;
        }

        if (listPortals[listPortals.Count - 1] == openTargetPortal.gameObject)           //마지막이면
        {
            StartCoroutine(openLastPortalAction());
            openState = false;

            stageOpenAction = true;
        }
        else
        {
            if (listPortals[0] == openTargetPortal.gameObject)                           //첫번째 포탈이면
            {
                if (playerObject.transform.position.x > 37.0f)                                      //이미 늦음
                {
                    // Stops the player and clears input so it does not keep walking while the
                    // camera moves to the portal.
                    Input.ResetInputAxes();
                    playerObject.GetComponent<Player>().stop();

                    StartCoroutine(openPortalAction());                                             //연출
                    openState = false;

                    stageOpenAction = true;
                }
            }
            else
            {
                StartCoroutine(openPortalAction());
                openState = false;

                stageOpenAction = true;
            }
        }
    }

    /// <summary>
    /// Sequence: pan the camera to the portal, fade in the black backdrop, flash the portal white
    /// while lights and a circle appear, expand the circle, then restore the portal, record
    /// progress, save and re-enable touch.
    /// </summary>
    IEnumerator openPortalAction()
    {
        tutorialManager.onDungeonOpenStart();

        gameSceneComponent.setCameraMoveVillage(true);

        Vector3 openTargetPosition = openTargetPortal.transform.position;
        Vector3 cameraPos = mainCamera.transform.position;

        Vector3 portalPosition = openTargetPosition;

        // Offsets the backdrop and lights from the portal pivot; z 7 is used for the lights.
        portalPosition.x -= 0.47f;
        portalPosition.y += 1.8f;
        portalPosition.z = 7.0f;

        mainCamera.transform.DOMove(new Vector3(openTargetPosition.x, cameraPos.y, cameraPos.z), 0.5f);
        yield return new WaitForSeconds(0.5f);

        // The portal moves to z 8 and the backdrop to z 9, then the backdrop fades in over 1 s.
        openTargetPortal.transform.position = new Vector3(openTargetPosition.x, openTargetPosition.y, 8.0f);
        openBlack.transform.position = new Vector3(portalPosition.x, portalPosition.y, 9.0f);
        openBlack.DOFade(1.0f, 1.0f);

        yield return new WaitForSeconds(1.0f);

        // The original material is restored after the white flash.
        Material oldMaterial = openTargetPortal.material;

        openTargetPortal.material = spriteWhiteMaterial;

        float amountValue = 0.0f;

        int count = listPortalOpenLights.Count;
        for (int i = 0; i < count; ++i)
        {
            GameObject light = listPortalOpenLights[i];

            light.transform.position = portalPosition;
            // Light i starts growing at 0.5 + 0.2·i s. Example: three lights start at 0.5, 0.7 and
            // 0.9 s.
            light.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetDelay(0.5f + i * 0.2f);
        }

        // The circle gets z -9, apart from the lights at z 7.
        portalPosition.z = -9.0f;

        openCircle.transform.position = portalPosition;
        openCircle.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        openCircle.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        openCircle.DOFade(1.0f, 0.5f);

        soundManager.playSound("portalOpenStart");

        // _FlashAmount rises 0.4 per second, so it reaches 1 after about 2.5 s. The loop breaks
        // before writing the overshooting value, which is why 1.0 is set afterwards.
        while (true)
        {
            openTargetPortal.material.SetFloat("_FlashAmount", amountValue);

            amountValue = amountValue + Time.deltaTime * 0.4f;
            if (amountValue > 1.0f)
            {
                break;
            }
            yield return null;
        }

        openTargetPortal.material.SetFloat("_FlashAmount", 1.0f);

        yield return new WaitForSeconds(1.0f);

        soundManager.playSound("ui_pet_gotcha_4");
        // The circle, reset to scale 1 earlier, grows to 60 over 0.5 s.
        openCircle.transform.DOScale(new Vector3(60, 60, 60), 0.5f);

        yield return new WaitForSeconds(1.5f);

        openBlack.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        openTargetPortal.transform.position = openTargetPosition;
        openTargetPortal.material = oldMaterial;
        openTargetPortal = null;

        // Re-running initPortals after the increment shows this portal open. If another portal
        // still qualifies, openState is set again, but Update returns early until stageOpenAction
        // is cleared below, so the next sequence waits.
        ++(Singleton<DataManager>.Instance.clearActionStage);
        initPortals();

        for (int i = 0; i < count; ++i)
        {
            listPortalOpenLights[i].SetActive(false);
        }

        openCircle.DOFade(0.0f, 1.0f);

        yield return new WaitForSeconds(1.5f);

        gameSceneComponent.setCameraMoveVillage(false);

        // Saves the incremented clearActionStage.
        Singleton<DataManager>.Instance.saveData();

        yield return new WaitForSeconds(0.5f);

        tutorialManager.onDungeon();

        // Clearing the flag lets Update resume openPortalCheck and touch dispatch.
        stageOpenAction = false;
        touchEvent.setEnabled(true);
        gameSceneComponent.getTouchEvent().setEnabled(true);
    }

    /// <summary>
    /// Sequence for the last portal: pan, show the crack background, shake the camera, sink the
    /// portal to y -1.03 with stones flying in, restore the sorting layer and backgrounds, then
    /// record progress and save. Unlike openPortalAction it does not call initPortals or clear
    /// openTargetPortal.
    /// </summary>
    IEnumerator openLastPortalAction()
    {
        portalHand.sprite = handBreakImage;

        gameSceneComponent.setCameraMoveVillage(true);

        Vector3 openTargetPosition = openTargetPortal.transform.position;
        Vector3 cameraPos = mainCamera.transform.position;

        Transform cameraTransform = mainCamera.transform;

        cameraTransform.DOMove(new Vector3(openTargetPosition.x, cameraPos.y, cameraPos.z), 0.5f);
        // Shows the crack background over 0.5 s whatever the player's x is; backgroundChangeState
        // is left unchanged.
        backgroundVillageComponent.allSpritesFade(0.0f, 0.5f);
        backgroundCrackComponent.allSpritesFade(1, 0.5f);

        // Kept on the Background layer during the crack sequence and set back to VillageBackground
        // 5 s after the shake starts.
        openTargetPortal.sortingLayerName = "Background";

        yield return new WaitForSeconds(0.5f);

        soundManager.playSound("crackOpen");
        float value = 0.3f;
        float time =  0.05f;

        Sequence sequence = DOTween.Sequence();
        // The ten relative steps sum to zero on both axes, so each loop ends where it began.
        sequence.Append(cameraTransform.DOLocalMove(new Vector3(-value, -value, 0), time).SetRelative());
        sequence.Append(cameraTransform.DOLocalMove(new Vector3(value, value, 0), time).SetRelative());
        sequence.Append(cameraTransform.DOLocalMove(new Vector3(-value, value, 0), time).SetRelative());
        sequence.Append(cameraTransform.DOLocalMove(new Vector3(value, -value, 0), time).SetRelative());
        sequence.Append(cameraTransform.DOLocalMove(new Vector3(-value, -value, 0), time).SetRelative());
        sequence.Append(cameraTransform.DOLocalMove(new Vector3(value, value, 0), time).SetRelative());
        sequence.Append(cameraTransform.DOLocalMove(new Vector3(-value, value, 0), time).SetRelative());
        sequence.Append(cameraTransform.DOLocalMove(new Vector3(value, -value, 0), time).SetRelative());
        sequence.Append(cameraTransform.DOLocalMove(new Vector3(-value, -value, 0), time).SetRelative());
        sequence.Append(cameraTransform.DOLocalMove(new Vector3(value, value, 0), time).SetRelative());


        // Each loop is 10 × 0.05 = 0.5 s, so 5 / 0.5 = 10 loops give 5 s of shaking, matching the
        // 5 s sink below.
        sequence.SetLoops((int)(5.0f / (time * 10)));
        sequence.Play();

        openTargetPortal.transform.DOMoveY(-1.03f, 5.0f);
        openTargetPortal.GetComponent<CrackPortalOpen>().onPortal();

        int count = listPortalCrackStones.Count;
        for (int i = 0; i < count; ++i)
        {
            // Each stone gets the portal's x, y -1.03 and z 10 as its target.
            listPortalCrackStones[i].onAction(new Vector3(openTargetPosition.x, -1.03f, 10.0f));
        }

        yield return new WaitForSeconds(4.5f);

        for (int i = 0; i < count; ++i)
        {
            listPortalCrackStones[i].offAction();
        }

        yield return new WaitForSeconds(0.5f);

        openTargetPortal.sortingLayerName = "VillageBackground";

        yield return new WaitForSeconds(2.0f);

        backgroundVillageComponent.allSpritesFade(1, 0.1f);
        backgroundCrackComponent.allSpritesFade(0.0f, 0.1f);

        // Only the counter is bumped here, and the save follows. The portal's final position is
        // set directly below instead of through initPortals.
        ++(Singleton<DataManager>.Instance.clearActionStage);

        Singleton<DataManager>.Instance.saveData();

        openTargetPortal.transform.position = new Vector3(openTargetPosition.x, -1.03f, 10.0f);

        stageOpenAction = false;
        touchEvent.setEnabled(true);
        gameSceneComponent.getTouchEvent().setEnabled(true);

        gameSceneComponent.setCameraMoveVillage(false);
    }


    void initFlags()
    {
        // Each flag gets its own endless bobbing sequence.
        addFlagAction(eggFlag.transform);
        addFlagAction(equipmentStoreFlag.transform);
        addFlagAction(inappStoreFlag.transform);
        addFlagAction(boxStoreFlag.transform);
    }

    /// <summary>
    /// The flag moves 0.3 down in 0.5 s and 0.3 up in 1 s, a net of zero per 1.5 s loop. It loops
    /// forever (-1), with OutBounce applied to the whole sequence.
    /// </summary>
    void addFlagAction(Transform flag)
    {
        Sequence sequence = DOTween.Sequence();
        sequence.Append(flag.DOMoveY(-0.3f, 0.5f).SetRelative());
        sequence.Append(flag.DOMoveY(0.3f, 1.0f).SetRelative());
        sequence.SetLoops(-1);
        sequence.SetEase(Ease.OutBounce);
        sequence.Play();
    }

    void onEggStore()
    {
        // Village touch stays off while the pet UI is open. On close, the player data file, player
        // and game UI are refreshed before touch returns.
        touchEvent.setEnabled(false);
        uiControlManager.onPetInventoryUI(() =>
        {
            gameSceneComponent.refreshPlayerDataFile(gameSceneComponent.getPlayerComponent());
            gameSceneComponent.refreshPlayer();
            gameSceneComponent.refreshGameUI();
            touchEvent.setEnabled(true);
        });
    }

    void onEquipmentStore()
    {
        // Same flow as onEggStore for the equipment inventory, since equipment changes need the
        // same refresh.
        touchEvent.setEnabled(false);
        uiControlManager.onInventoryUI(() =>
        {
            gameSceneComponent.refreshPlayerDataFile(gameSceneComponent.getPlayerComponent());
            gameSceneComponent.refreshPlayer();
            gameSceneComponent.refreshGameUI();
            touchEvent.setEnabled(true);
        });
    }

    void onInappStore()
    {
        // The in-app store only needs touch restored on close.
        touchEvent.setEnabled(false);
        uiControlManager.onInappStoreUI(() =>
        {
            touchEvent.setEnabled(true);
        });
    }

    void onBoxStore()
    {
        touchEvent.setEnabled(false);
        // The box store likewise only restores touch on close.
        uiControlManager.onBoxStoreUI(() =>
        {
            touchEvent.setEnabled(true);
        });
    }

    /// <summary>
    /// index is the 1-based stage from onTouchBegan. Example: portal 0 asks about Stage1, and index
    /// 7 or higher asks about the crack stage.
    /// </summary>
    void onStageStart(int index)
    {
        string question;

        if (index < 7)
        {
            question = "Do you go to Stage" + index + "?";
        }
        else
        {
            question = "Do you go to Crack stage?";
        }

        touchEvent.setEnabled(false);
        uiControlManager.onPopupYesNo(question, () =>
        {
            // Yes marks the village tutorial done, saves, blocks input through stageOpenAction and
            // starts the transition. No just restores touch.
            Singleton<DataManager>.Instance.tutorialVillage = true;
            Singleton<DataManager>.Instance.saveData();

            stageOpenAction = true;
            StartCoroutine(startAction(index));
        }, () =>
        {
            touchEvent.setEnabled(true);
        });
    }

    /// <summary>
    /// Waits 0.3 s, records the stage, plays a particle 1 unit above the player at z -8, and waits
    /// 0.5 s. The end callback is registered before onPortal starts the animation, and the scene
    /// changes when it ends.
    /// </summary>
    IEnumerator startAction(int index)
    {
        yield return new WaitForSeconds(0.3f);

        Singleton<SceneManager>.Instance.setOldStage(index);

        Vector3 playerPos = playerObject.transform.position;
        gameSceneComponent.playerChangeParticle(new Vector3(playerPos.x, playerPos.y + 1.0f, -8.0f), index, false, 1.0f);

        yield return new WaitForSeconds(0.5f);

        portalAnimationComponent.setEndedCallback(() =>
        {
            Singleton<SceneManager>.Instance.changeScene(index);
        });

        portalAnimationComponent.onPortal();
    }

    //터치 이벤트 부분
    void onTouchBegan(RaycastHit2D[] hits, TouchPosition touch)
    {
        // Flags are checked first for each hit, and a flag hit stops the scan. The break inside
        // the portal loop leaves only that inner loop, so scanning goes on with the next hit.
        int length = hits.Length;
        for (int i = 0; i < length; ++i)
        {
            GameObject hitObject = hits[i].collider.gameObject;
            if (hitObject == eggFlag)
            {
                onEggStore();

                soundManager.playSound("uiFlagClick");

                // After opening a store, GameScene's touch is also locked.
                gameSceneComponent.setTouchLock();
                break;
            }
            else if (hitObject == equipmentStoreFlag)
            {
                onEquipmentStore();

                soundManager.playSound("uiFlagClick");

                gameSceneComponent.setTouchLock();
                break;
            }
            else if (hitObject == inappStoreFlag)
            {
                onInappStore();

                soundManager.playSound("uiFlagClick");

                gameSceneComponent.setTouchLock();
                break;
            }
            else if (hitObject == boxStoreFlag)
            {
                onBoxStore();

                soundManager.playSound("uiFlagClick");

                gameSceneComponent.setTouchLock();
                break;
            }

            
            int stageLength = listPortals.Count;
            for (int j = 0; j < stageLength; ++j)
            {
                if (hitObject == listPortals[j])
                {
                    onStageStart(j + 1);
                    gameSceneComponent.setTouchLock();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Empty, and passed to setTouchMoved in Start, as onTouchEnded is to setTouchEnded.
    /// </summary>
    void onTouchMoved(RaycastHit2D[] hits, TouchPosition touch)
    {
    }

    void onTouchEnded(RaycastHit2D[] hits, TouchPosition touch)
    {
    }
}
