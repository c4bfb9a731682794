/*
 * Lays tiles of one background sprite across the map and then moves them at half the camera's
 * pace, so they seem farther away. settingBackgroundImages must run first, since createBackground
 * uses the sprite and tile width it sets. createBackground also records the start positions from
 * which moveBackground measures.
 */
using UnityEngine;
using System.Collections.Generic;

using DG.Tweening;

public class GameBackground : MonoBehaviour
{
    public List<SpriteRenderer> listSprites = new List<SpriteRenderer>();

    Sprite backgroundSprite;
    float tileWidth;

    Vector3 startPosition;
    Vector3 cameraStartPosition;

    // Stage -1 is the crack.
    public void settingBackgroundImages(int stage, GameScene gameScene, CameraSetting cameraSetting)
    {
        backgroundSprite = Resources.Load<Sprite>(stage == -1 ? "Background/Crack" : "Background/" + stage);
        tileWidth = cameraSetting.widthSize;
    }

    public void createBackground(float startWidth, float maxWidth, float height, Transform cameraTransform)
    {
        startPosition = transform.position;
        cameraStartPosition = cameraTransform.position;

        // The end is inclusive: from 0 to 100 with width 17.78 this gives six tiles, at 0, 17.78,
        // 35.56, 53.34, 71.12 and 88.9.
        for (float x = startWidth; x <= maxWidth; x += tileWidth)
        {
            GameObject tile = new GameObject(gameObject.name + listSprites.Count);
            tile.transform.parent = transform;
            tile.transform.localPosition = new Vector3(x, height, 0.0f);

            SpriteRenderer tileSprite = tile.AddComponent<SpriteRenderer>();
            tileSprite.sprite = backgroundSprite;
            listSprites.Add(tileSprite);
        }
    }

    public void allSpritesFade(float alpha, float time)
    {
        int count = listSprites.Count;
        for (int i = 0; i < count; ++i)
        {
            listSprites[i].DOFade(alpha, time);
        }
    }

    // Moves with the camera at half its speed.
    public void moveBackground(Vector3 cameraPosition)
    {
        Vector3 pos = startPosition;
        // A camera 10 units right of its start puts the background 5 units right of its own start.
        pos.x += (cameraPosition.x - cameraStartPosition.x) * 0.5f;
        transform.position = pos;
    }
}
