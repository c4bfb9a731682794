/*
 * Draws a rider from four part sprites, each loaded by index from Resources, and walks it along x.
 * move sets the direction and stop clears it, while Update moves it every frame by direction times
 * speed.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public SpriteRenderer helmet;
    public SpriteRenderer armor;
    public SpriteRenderer weapon;
    public SpriteRenderer horse;

    public float speed = 5.0f;
    float direction = 0.0f;

    // With isColor false the parts are tinted stone grey, which is the statue.
    public void settingImage(int helmetIndex, int armorIndex, int weaponIndex, int horseIndex, bool isColor)
    {
        helmet.sprite = Resources.Load<Sprite>("Helmet/" + helmetIndex);
        armor.sprite = Resources.Load<Sprite>("Armor/" + armorIndex);
        weapon.sprite = Resources.Load<Sprite>("Weapon/" + weaponIndex);
        horse.sprite = Resources.Load<Sprite>("Horse/" + horseIndex);

        Color color = isColor ? new Color(1.0f, 1.0f, 1.0f, 1.0f) : new Color(0.5f, 0.5f, 0.5f, 1.0f);
        helmet.color = color;
        armor.color = color;
        weapon.color = color;
        horse.color = color;
    }

    public void move(float direction)
    {
        this.direction = direction;
    }

    public void stop()
    {
        direction = 0.0f;
    }

    void Update()
    {
        // With direction 1, speed 5 and a 1/30 second frame it moves about 0.17 units right;
        // direction 0 keeps it still.
        transform.position = transform.position + new Vector3(direction * speed * Time.deltaTime, 0.0f, 0.0f);
    }
}
