/*
 * Drives the player from touches and keeps the camera on it. Start builds a TouchEvent whose
 * began, moved and ended callbacks walk the player left or right or stop it, then dresses the
 * player in the saved equipment. Update polls that TouchEvent each frame, then sets the camera's x
 * to the player's, kept between the map ends. setTouchLock and setCameraMoveVillage let other code
 * take the player or the camera out of this control.
 */
using UnityEngine;
using System;
using System.Collections;

// The player's part of a scene.
public class GameScene : MonoBehaviour
{
    public GameObject player;
    Player playerComponent;

    public GameObject mainCamera;
    public GameObject changeParticle;

    public float startWidthSize;                        //맵 왼쪽 끝
    public float maxWidthSize;                          //맵 오른쪽 끝
    public float startHeight;                           //바닥 높이

    TouchEvent touchEvent;
    bool touchLock = false;
    bool cameraMoveVillage = false;

    void Start()
    {
        playerComponent = player.GetComponent<Player>();

        touchEvent = new TouchEvent();
        touchEvent.setTouchBegan(onTouchBegan);
        touchEvent.setTouchMoved(onTouchMoved);
        touchEvent.setTouchEnded(onTouchEnded);

        refreshPlayerDataFile(playerComponent);
    }

    void Update()
    {
        touchEvent.touchUpdate();

        if (cameraMoveVillage == false)
        {
            Vector3 pos = mainCamera.transform.position;
            // With ends 0 and 100, a player at 120 leaves the camera at 100 and one at -5 leaves
            // it at 0; y and z are kept.
            pos.x = Math.Clamp(player.transform.position.x, startWidthSize, maxWidthSize);
            mainCamera.transform.position = pos;
        }
    }

    public TouchEvent getTouchEvent()
    {
        return touchEvent;
    }

    public Player getPlayerComponent()
    {
        return playerComponent;
    }

    // The touch that is held now no longer walks the player.
    public void setTouchLock()
    {
        // The lock lasts only until the next touch begins, which clears it.
        touchLock = true;
        playerComponent.stop();
    }

    public void setCameraMoveVillage(bool state)
    {
        cameraMoveVillage = state;
    }

    public void refreshPlayerDataFile(Player p)
    {
        DataManager dataManager = Singleton<DataManager>.Instance;
        // Only the image indexes are used, and true gives full colour.
        p.settingImage(dataManager.helmet.imageIndex, dataManager.armor.imageIndex, dataManager.weapon.imageIndex, dataManager.horse.imageIndex, true);
    }

    public void refreshPlayer()
    {
        playerComponent.stop();
    }

    public void refreshGameUI()
    {
        Singleton<UIControlManager>.Instance.gold = Singleton<DataManager>.Instance.gold;
    }

    public void playerChangeParticle(Vector3 position, int index, bool loop, float time)
    {
        changeParticle.transform.position = position;
        changeParticle.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("ChangeParticle/" + index);
        changeParticle.SetActive(true);

        if (loop == false)
        {
            // A looping particle stays shown until other code hides it.
            StartCoroutine(offChangeParticle(time));
        }
    }

    IEnumerator offChangeParticle(float time)
    {
        yield return new WaitForSeconds(time);

        changeParticle.SetActive(false);
    }

    //터치 이벤트 부분
    void onTouchBegan(RaycastHit2D[] hits, TouchPosition touch)
    {
        touchLock = false;
        // A new touch walks the player at once, in its first frame.
        onTouchMoved(hits, touch);
    }

    // The player walks toward the touched side of the screen.
    void onTouchMoved(RaycastHit2D[] hits, TouchPosition touch)
    {
        if (touchLock == false)
        {
            // Any screen x above 0 walks right; 0 or less walks left.
            playerComponent.move(touch.screenPosition.x > 0.0f ? 1.0f : -1.0f);
        }
    }

    void onTouchEnded(RaycastHit2D[] hits, TouchPosition touch)
    {
        playerComponent.stop();
    }
}
