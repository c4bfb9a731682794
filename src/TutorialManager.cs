/// <summary>
/// Keeps the tutorial line on show: the portal hint while the village tutorial is unfinished,
/// cleared when the dungeon opening starts.
/// </summary>
public class TutorialManager
{
    public string tutorialText = null;                  //보이는 튜토리얼

    public void onDungeonOpenStart()
    {
        tutorialText = null;
    }

    public void onDungeon()
    {
        if (Singleton<DataManager>.Instance.tutorialVillage == false)
        {
            tutorialText = "Touch the portal to enter the dungeon";
        }
    }
}
