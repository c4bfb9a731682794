/*
 * Holds the saved progress and equipment: the constructor reads every value from PlayerPrefs and
 * saveData writes them back under the same keys. Each item takes two integer keys, its name plus
 * ObjectIndex and its name plus ImageIndex. The values are kept in obscured types and turned into
 * plain ints or bools only when read or saved. Other code reaches it as Singleton<DataManager>, so
 * the load happens once, on first use.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class DataManager
{
    public ObscuredInt clearStage;
    public ObscuredInt clearActionStage;
    public ObscuredInt gold;
    public ObscuredBool noAds;
    public ObscuredBool tutorialVillage;

    // Not saved: 1 when the game starts, so the title shows on the first entry; the ending stage sets 2.
    public ObscuredInt villageStartSize = 1;

    public ItemData clearHelmet;                        //게임을 깬 장비
    public ItemData clearArmor;
    public ItemData clearWeapon;
    public ItemData clearHorse;

    public ItemData helmet;                             //착용 장비
    public ItemData armor;
    public ItemData weapon;
    public ItemData horse;

    public DataManager()
    {
        clearStage = PlayerPrefs.GetInt("clearStage");
        clearActionStage = PlayerPrefs.GetInt("clearActionStage");
        gold = PlayerPrefs.GetInt("gold");
        // Booleans are stored as 1 or 0; a missing key, for which GetInt gives 0, or any number
        // other than 1 reads as false.
        noAds = PlayerPrefs.GetInt("noAds") == 1;
        tutorialVillage = PlayerPrefs.GetInt("tutorialVillage") == 1;

        // With nothing saved, every item is 0 for both indexes.
        clearHelmet = loadItem("clearHelmet");
        clearArmor = loadItem("clearArmor");
        clearWeapon = loadItem("clearWeapon");
        clearHorse = loadItem("clearHorse");

        helmet = loadItem("helmet");
        armor = loadItem("armor");
        weapon = loadItem("weapon");
        horse = loadItem("horse");
    }

    ItemData loadItem(string key)
    {
        ItemData item = new ItemData();
        // For the key helmet this reads helmetObjectIndex and helmetImageIndex.
        item.objectIndex = PlayerPrefs.GetInt(key + "ObjectIndex");
        item.imageIndex = PlayerPrefs.GetInt(key + "ImageIndex");
        return item;
    }

    void saveItem(string key, ItemData item)
    {
        PlayerPrefs.SetInt(key + "ObjectIndex", item.objectIndex);
        PlayerPrefs.SetInt(key + "ImageIndex", item.imageIndex);
    }

    public void saveData()
    {
        PlayerPrefs.SetInt("clearStage", clearStage);
        PlayerPrefs.SetInt("clearActionStage", clearActionStage);
        PlayerPrefs.SetInt("gold", gold);
        PlayerPrefs.SetInt("noAds", noAds ? 1 : 0);
        PlayerPrefs.SetInt("tutorialVillage", tutorialVillage ? 1 : 0);

        saveItem("clearHelmet", clearHelmet);
        saveItem("clearArmor", clearArmor);
        saveItem("clearWeapon", clearWeapon);
        saveItem("clearHorse", clearHorse);

        saveItem("helmet", helmet);
        saveItem("armor", armor);
        saveItem("weapon", weapon);
        saveItem("horse", horse);

        // Save writes to disk now; before that the values are only held by PlayerPrefs in memory.
        PlayerPrefs.Save();
    }
}
