/// <summary>
/// Loads scenes by build index and remembers which stage is being entered.
/// </summary>
public class SceneManager
{
    public int oldStage = 0;                            //들어가는 스테이지

    public void setOldStage(int stage)
    {
        oldStage = stage;
    }

    public void changeScene(int index)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(index);
    }
}
