/*
 * Switches the game's menu panels on and off and keeps the NameMenu title and the INF object in
 * step with them. On the job screen, the stored Works index 0 to 4 picks which of W1–W5 is shown
 * and which instruction text appears. W1A–W5A change that index after checking the stored XPLvl,
 * show Error when the level is too low, and CloseError restores the current job. Opening the shop
 * first disables the buttons for items whose purchase is recorded in ObscuredPrefs.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class PanelScript : MonoBehaviour
{
    public GameObject Prochee;
    public GameObject Works;
    public GameObject Biznes;
    public GameObject Bank;
    public GameObject Shop;
    public GameObject Skills;
    public GameObject MiniGame;
    public GameObject Error;
    public GameObject ShopMob;
    public GameObject ShopMob2;
    public GameObject ShopPc;
    public GameObject ShopHome;
    public GameObject ShopPeople;
    public GameObject ShopTransport;
    public GameObject W1;
    public GameObject W2;
    public GameObject W3;
    public GameObject W4;
    public GameObject W5;
    public GameObject INF;
    public Text WorkText;
    public Text ErrorText;
    public Text NameMenu;
    public Text Win;
    public Text NM;
    /// <summary>
    /// Mobile, Home, PC and Transport are indexed in purchase order, and DisableBoughtButtons
    /// disables the first N of each, where N is a stored count; People is handled through one flag
    /// per index.
    /// </summary>
    public Button[] Mobile;
    public Button[] Home;
    public Button[] PC;
    public Button[] Transport;
    public Button[] People;

    public void OpenProchee()
    {
        Prochee.SetActive(true);
    }
    public void CloseProchee()
    {
        Prochee.SetActive(false);
    }

    //Работа

    public void OpenWorks()
    {
        Works.SetActive(true);
        // A Works value outside 0–4 matches no branch, so the panel opens with no job object shown
        // and WorkText unchanged.
        if(ObscuredPrefs.GetInt("Works") == 0)
        {
            W1.SetActive(true);
            WorkText.text = "Чтобы заработать деньги кликайте по бутылке";
        }
        else if(ObscuredPrefs.GetInt("Works") == 1)
        {
            W2.SetActive(true);
            WorkText.text = "Чтобы заработать деньги кликайте по коробке с пиццой";
        }
        else if(ObscuredPrefs.GetInt("Works") == 2)
        {
            W3.SetActive(true);
            WorkText.text = "Чтобы заработать деньги кликайте по листовкам";
        }
        else if(ObscuredPrefs.GetInt("Works") == 3)
        {
            W4.SetActive(true);
            WorkText.text = "Чтобы заработать деньги кликайте по письму";
        }
        else if(ObscuredPrefs.GetInt("Works") == 4)
        {
            W5.SetActive(true);
            WorkText.text = "Чтобы заработать деньги кликайте по гамбургеру";
        }
    }

    public void CloseWorks()
    {
        // Hides only the object that matches the current Works, which is the one OpenWorks or the
        // last successful W1A–W5A showed.
        Works.SetActive(false);
        if(ObscuredPrefs.GetInt("Works") == 0)
        {
            W1.SetActive(false);
        }
        else if(ObscuredPrefs.GetInt("Works") == 1)
        {
            W2.SetActive(false);
        }
        else if(ObscuredPrefs.GetInt("Works") == 2)
        {
            W3.SetActive(false);
        }
        else if(ObscuredPrefs.GetInt("Works") == 3)
        {
            W4.SetActive(false);
        }
        else if(ObscuredPrefs.GetInt("Works") == 4)
        {
            W5.SetActive(false);
        }
    }

    //Бизнесы

    public void OpenBiznes()
    {
        // Biznes, Shop and MiniGame hide INF on opening, then show it again and reset NameMenu to
        // the main title on closing; Bank and Prochee change neither.
        Biznes.SetActive(true);
        NameMenu.text = "Бизнес";
        INF.SetActive(false);
    }

    public void CloseBiznes()
    {
        Biznes.SetActive(false);
        NameMenu.text = "Меню";
        INF.SetActive(true);
    }

    //Банк

    public void OpenBank()
    {
        Bank.SetActive(true);
    }

    public void CloseBank()
    {
        Bank.SetActive(false);
    }

    public void OpenShop()
    {
        Shop.SetActive(true);
        NameMenu.text = "Магазин";
        // Runs on every opening, so purchases made since the last visit are reflected; this code
        // only disables buttons and never re-enables them.
        DisableBoughtButtons();
        INF.SetActive(false);
    }

    public void CloseShop()
    {
        Shop.SetActive(false);
        NameMenu.text = "Меню";
        INF.SetActive(true);
    }
    public void OpenShopMob()
    {
        // Sub-shop panels leave Shop active, set their own title, and put the shop title back when
        // they close.
        ShopMob.SetActive(true);
        NameMenu.text = "Мобильники";
    }

    public void CloseShopMob()
    {
        ShopMob.SetActive(false);
        NameMenu.text = "Магазин";
    }

    public void OpenShopMob2()
    {
        // Changes no title, so NameMenu keeps whatever the mobile shop set.
        ShopMob2.SetActive(true);
    }

    public void CloseShopMob2()
    {
        ShopMob2.SetActive(false);
    }

    public void OpenShopPc()
    {
        ShopPc.SetActive(true);
        NameMenu.text = "Компьютеры";
    }

    public void CloseShopPc()
    {
        ShopPc.SetActive(false);
        NameMenu.text = "Магазин";
    }

    public void OpenShopHome()
    {
        ShopHome.SetActive(true);
        NameMenu.text = "Недвижимость";
    }

    public void CloseShopHome()
    {
        ShopHome.SetActive(false);
        NameMenu.text = "Магазин";
    }

    public void OpenShopPeople()
    {
        ShopPeople.SetActive(true);
        NameMenu.text = "Люди";
    }

    public void CloseShopPeople()
    {
        ShopPeople.SetActive(false);
        NameMenu.text = "Магазин";
    }

    public void OpenShopTransport()
    {
        ShopTransport.SetActive(true);
        NameMenu.text = "Транспорт";
    }

    public void CloseShopTransport()
    {
        ShopTransport.SetActive(false);
        NameMenu.text = "Магазин";
    }

    //MiniGame
    public void OpenMiniGame()
    {
        MiniGame.SetActive(true);
        NameMenu.text = "Мини-игра";
        // Clears Win and NM so that text from an earlier visit is not shown when the panel opens.
        Win.text = string.Empty;
        NM.text = string.Empty;
        INF.SetActive(false);
    }

    public void CloseMiniGame()
    {
        MiniGame.SetActive(false);
        NameMenu.text = "Меню";
        INF.SetActive(true);
    }

    //Стартовые скрипты
    public void W1A()
    {
        // The first job has no level gate, so this always succeeds and resets Works to 0; all five
        // objects are set explicitly so that only W1 stays visible.
        ObscuredPrefs.SetInt("Works" ,0);
        W1.SetActive(true);
        W2.SetActive(false);
        W3.SetActive(false);
        W4.SetActive(false);
        W5.SetActive(false);
        WorkText.text = "Чтобы заработать деньги кликайте по бутылке";
    }
    
    public void W2A()
    {
        // A level of 9 fails and 10 passes. On failure Works is left unchanged; below level 10
        // these methods can only have set Works to 0, so hiding W1 removes the active job behind
        // Error until CloseError shows it again.
        if(ObscuredPrefs.GetInt("XPLvl") < 10)
        {
            W1.SetActive(false);
            Error.SetActive(true);
            ErrorText.text = "Чтобы открыть этот заработок вам нужно достичь 10 лвла";
        }
        else
        {
            ObscuredPrefs.SetInt("Works" ,1);
            W1.SetActive(false);
            W2.SetActive(true);
            W3.SetActive(false);
            W4.SetActive(false);
            W5.SetActive(false);
            WorkText.text = "Чтобы заработать деньги кликайте по коробке с пиццой";
        }
    }

    public void W3A()
    {
        // Same pattern at level 20: below it, only job 0 or 1 could have been chosen through these
        // methods, so W1 and W2 are hidden.
        if(ObscuredPrefs.GetInt("XPLvl") < 20)
        {
            W1.SetActive(false);
            W2.SetActive(false);
            Error.SetActive(true);
            ErrorText.text = "Чтобы открыть этот заработок вам нужно достичь 20 лвла";
        }
        else
        {
            ObscuredPrefs.SetInt("Works" ,2);
            W1.SetActive(false);
            W2.SetActive(false);
            W3.SetActive(true);
            W4.SetActive(false);
            W5.SetActive(false);
            WorkText.text = "Чтобы заработать деньги кликайте по листовкам";
        }
    }
    public void W4A()
    {
        // Gate at level 30; on failure it hides W1–W3, following the same reasoning.
        if(ObscuredPrefs.GetInt("XPLvl") < 30)
        {
            W1.SetActive(false);
            W2.SetActive(false);
            W3.SetActive(false);
            Error.SetActive(true);
            ErrorText.text = "Чтобы открыть этот заработок вам нужно достичь 30 лвла";
        }
        else
        {
            ObscuredPrefs.SetInt("Works" ,3);
            W1.SetActive(false);
            W2.SetActive(false);
            W3.SetActive(false);
            W4.SetActive(true);
            W5.SetActive(false);
            WorkText.text = "Чтобы заработать деньги кликайте по письму";
        }
    }
    public void W5A()
    {
        // Gate at level 40; on success Works becomes 4, the highest index that OpenWorks,
        // CloseWorks and CloseError handle.
        if(ObscuredPrefs.GetInt("XPLvl") < 40)
        {
            W1.SetActive(false);
            W2.SetActive(false);
            W3.SetActive(false);
            W4.SetActive(false);
            Error.SetActive(true);
            ErrorText.text = "Чтобы открыть этот заработок вам нужно достичь 40 лвла";
        }
        else
        {
            ObscuredPrefs.SetInt("Works" ,4);
            W1.SetActive(false);
            W2.SetActive(false);
            W3.SetActive(false);
            W4.SetActive(false);
            W5.SetActive(true);
            WorkText.text = "Чтобы заработать деньги кликайте по гамбургеру";
        }
    }

    public void CloseError()
    {
        // Because a failed W2A–W5A never changes Works, this shows the job that was active before
        // the error and undoes the hiding.
        Error.SetActive(false);
        if(ObscuredPrefs.GetInt("Works") == 0)
        {
            W1.SetActive(true);
            WorkText.text = "Чтобы заработать деньги кликайте по бутылке";
        }
        else if(ObscuredPrefs.GetInt("Works") == 1)
        {
            W2.SetActive(true);
            WorkText.text = "Чтобы заработать деньги кликайте по коробке с пиццой";
        }
        else if(ObscuredPrefs.GetInt("Works") == 2)
        {
            W3.SetActive(true);
            WorkText.text = "Чтобы заработать деньги кликайте по листовкам";
        }
        else if(ObscuredPrefs.GetInt("Works") == 3)
        {
            W4.SetActive(true);
            WorkText.text = "Чтобы заработать деньги кликайте по письму";
        }
        else if(ObscuredPrefs.GetInt("Works") == 4)
        {
            W5.SetActive(true);
            WorkText.text = "Чтобы заработать деньги кликайте по гамбургеру";
        }
    }

    private void DisableBoughtButtons()
    {
        // Each count is read from ObscuredPrefs at every loop test. A ShopMob count of 2 disables
        // Mobile[0] and Mobile[1]; 0 or a negative count disables none; a count larger than the
        // array makes the indexer throw IndexOutOfRangeException, which skips the remaining loops.
        for(int a = 0;a < ObscuredPrefs.GetInt("ShopMob");a++)
        {
            Mobile[a].interactable = false;
        }
        for(int a = 0;a < ObscuredPrefs.GetInt("ShopHome");a++)
        {
            Home[a].interactable = false;
        }
        for(int a = 0;a < ObscuredPrefs.GetInt("ShopPC");a++)
        {
            PC[a].interactable = false;
        }
        for(int a = 0;a < ObscuredPrefs.GetInt("ShopTransport");a++)
        {
            Transport[a].interactable = false;
        }
        // People items have separate flags, so they can be marked bought in any order; only the
        // value 1 counts, and an index is touched only when its flag is 1.
        if(ObscuredPrefs.GetInt("ShopPeople1") == 1)
        {
            People[0].interactable = false;
        }
        if (ObscuredPrefs.GetInt("ShopPeople2") == 1)
        {
            People[1].interactable = false;
        }
        if (ObscuredPrefs.GetInt("ShopPeople3") == 1)
        {
            People[2].interactable = false;
        }
        if (ObscuredPrefs.GetInt("ShopPeople4") == 1)
        {
            People[3].interactable = false;
        }
    }
}
