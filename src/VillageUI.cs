/*
 * Holds the stage select button and shows it on request.
 */
using UnityEngine;

public class VillageUI : MonoBehaviour
{
    public GameObject stageSelectButton;

    public void settingStageSelectButton()
    {
        stageSelectButton.SetActive(true);
    }
}
