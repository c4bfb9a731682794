using System;

// The game's windows; their contents belong to other scenes.
public class UIControlManager
{
    public string openUI = null;                        //열린 창 이름 또는 질문
    public bool gameUIUp = false;
    public int gold = 0;

    Action closeCallback = null;
    Action yesCallback = null;
    Action noCallback = null;

    // Moves the game UI up into the space that no banner takes.
    public void upGameUI()
    {
        gameUIUp = true;
    }

    public void onPetInventoryUI(Action onClose)
    {
        onUI("PetInventory", onClose, null, null);
    }

    public void onInventoryUI(Action onClose)
    {
        onUI("Inventory", onClose, null, null);
    }

    public void onInappStoreUI(Action onClose)
    {
        onUI("InappStore", onClose, null, null);
    }

    public void onBoxStoreUI(Action onClose)
    {
        onUI("BoxStore", onClose, null, null);
    }

    public void onPopupYesNo(string text, Action yes, Action no)
    {
        onUI(text, null, yes, no);
    }

    public void onClickClose()
    {
        offUI(closeCallback);
    }

    public void onClickYes()
    {
        offUI(yesCallback);
    }

    public void onClickNo()
    {
        offUI(noCallback);
    }

    void onUI(string name, Action close, Action yes, Action no)
    {
        openUI = name;
        closeCallback = close;
        yesCallback = yes;
        noCallback = no;
    }

    // A button that the open window does not have has no callback and closes nothing.
    void offUI(Action callback)
    {
        if (callback != null)
        {
            onUI(null, null, null, null);
            callback();
        }
    }
}
