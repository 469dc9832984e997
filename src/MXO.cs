/*
 * Runs a game's main-menu screen whose lasting state is kept entirely in ObscuredPrefs keys. Start
 * does one-time setup gated by flag keys. Button handlers spend or grant chips, skill points (the
 * "XP" key), money and skill levels. Update redraws every counter from those keys each frame,
 * triggers level-ups when XPMin reaches XPMax, and counts down two bonus cooldowns held in B1 and
 * B2. Those cooldowns are mirrored into Timer1 and Timer2 so they carry across restarts.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class MXO : MonoBehaviour
{
    public Text NameComp;
    public Text Money;
    public Text Money2;
    public Text Chip;
    public Text Chip2;
    public Text XP;
    public Text Lvl;
    public Text Dowlands;
    public Text Popul;
    public Text CreatGame;
    public Text Ochki;
    public Text Ochki2;
    public Text Skill1;
    public Text Skill2;
    public Text Skill3;
    public Text Skill4;
    public Text Skill5;
    public Text Skill6;
    public Text Skill7;
    public Text Skill8;

    public Text NameCompCreat;

    public Text Error;

    public GameObject Skills;
    public GameObject Skills2;
    public GameObject CreatComp;
    public GameObject ObmenOchkov;
    public GameObject ErrorPanel;
    public GameObject NewGameO;

    /// <summary>
    /// Remaining cooldown seconds for the money and chip bonuses; zero or below means the bonus can
    /// be claimed. They are restored from whole-second saves, so a restart drops the fraction.
    /// </summary>
    public float B1;
    public float B2;
    /// <summary>
    /// Which skills page is open, 1 or 2; CloseSkills treats any value but 1 as page 2, including
    /// the initial 0.
    /// </summary>
    public float ss;

    private void Start()
    {
        // An unset key reads as 0, so on a first run the creation panel stays until NewGame sets
        // the flag.
        if (ObscuredPrefs.GetInt("NewGame") < 1)
        {
            CreatComp.SetActive(true);
        }
        B1 = ObscuredPrefs.GetInt("Timer1");
        B2 = ObscuredPrefs.GetInt("Timer2");

        if (ObscuredPrefs.GetInt("NewGameO") < 1)
        {
            NewGameO.SetActive(true);
        }
        // Runs once per install, raising SHGameBug from earlier purchases, then sets NewGameO1 so
        // it never repeats. Example: ShopPeople4 = 1, ShopTransport = 3 and SK6 = 4 add 20 + 20 +
        // 2 = 42.
        if (ObscuredPrefs.GetInt("NewGameO1") < 1)
        {
            if (ObscuredPrefs.GetInt("ShopPeople4") == 1)
            {
                ObscuredPrefs.SetFloat("SHGameBug", ObscuredPrefs.GetFloat("SHGameBug") + 20);
            }
            if (ObscuredPrefs.GetInt("ShopTransport") > 2)
            {
                ObscuredPrefs.SetFloat("SHGameBug", ObscuredPrefs.GetFloat("SHGameBug") + 20);
            }
            if (ObscuredPrefs.GetInt("SK6") > 0)
            {
                // Each SK6 level contributes 0.5, the same rate SKL6 adds per purchase.
                ObscuredPrefs.SetFloat("SHGameBug", ObscuredPrefs.GetFloat("SHGameBug") + ObscuredPrefs.GetInt("SK6") * 0.5f);
            }
            ObscuredPrefs.SetInt("NewGameO1", 1);
        }
    }

    /// <summary>
    /// Sets starting chips to 2 (overwriting any amount) and the first level threshold to 200, and
    /// stores the typed name that Update shows.
    /// </summary>
    public void NewGame()
    {
        ObscuredPrefs.SetInt("Chip", 2);
        ObscuredPrefs.SetInt("NewGame", 1);
        ObscuredPrefs.SetInt("XPMax", 200);
        ObscuredPrefs.SetString("NameComp", NameCompCreat.text);
        CreatComp.SetActive(false);
    }

    /// <summary>
    /// Adds 3 chips to whatever is held and sets the flag so Start stops showing the panel.
    /// </summary>
    public void CloseNewGameO()
    {
        ObscuredPrefs.SetInt("Chip", ObscuredPrefs.GetInt("Chip")+3);
        ObscuredPrefs.SetInt("NewGameO", 1);
        NewGameO.SetActive(false);
    }


    public void SKOpen()
    {
        ObmenOchkov.SetActive(true);
    }
    public void SKClose()
    {
        ObmenOchkov.SetActive(false);
    }
    /// <summary>
    /// Trades one chip for two skill points; does nothing at zero chips.
    /// </summary>
    public void SKObmen()
    {
        if(ObscuredPrefs.GetInt("Chip") > 0)
        {
            ObscuredPrefs.SetInt("Chip", ObscuredPrefs.GetInt("Chip")-1);
            ObscuredPrefs.SetInt("XP", ObscuredPrefs.GetInt("XP") + 2);
        }
    }

    /// <summary>
    /// A claim adds 500 money and restarts a 300-second cooldown that Update counts down; otherwise
    /// the remaining time is shown rounded down, so B1 = 12.7 shows 12.
    /// </summary>
    public void MoneyBonus()
    {
        if (B1 <= 0)
        {
            ObscuredPrefs.SetInt("Money", ObscuredPrefs.GetInt("Money") + 500);
            B1 = 300;
        }
        else
        {
            ErrorPanel.SetActive(true);
            Error.text = "До получения бонуса осталось: " + Mathf.FloorToInt(B1) + " сек";
        }
    }
    /// <summary>
    /// Same scheme as MoneyBonus: one chip per 480 seconds.
    /// </summary>
    public void ChipBonus()
    {
        if (B2 <= 0)
        {
            ObscuredPrefs.SetInt("Chip", ObscuredPrefs.GetInt("Chip") + 1);
            B2 = 480;
        }
        else
        {
            ErrorPanel.SetActive(true);
            Error.text = "До получения бонуса осталось: " + Mathf.FloorToInt(B2) + " сек";
        }
    }

    public void VK()
    {
        Application.OpenURL("https://vk.com/examplestudio");
    }
    public void PRO()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.DeveloperSimulatorPro2");
    }

    /// <summary>
    /// Fills only the first five skill counters; page two counters are filled by OpenSK2.
    /// </summary>
    public void OpenSkills()
    {
        Skills.SetActive(true);
        Skill1.text = ObscuredPrefs.GetInt("SK1").ToString();
        Skill2.text = ObscuredPrefs.GetInt("SK2").ToString();
        Skill3.text = ObscuredPrefs.GetInt("SK3").ToString();
        Skill4.text = ObscuredPrefs.GetInt("SK4").ToString();
        Skill5.text = ObscuredPrefs.GetInt("SK5").ToString();
        ss = 1;
    }
    public void OpenSK2()
    {
        Skills2.SetActive(true);
        Skills.SetActive(false);
        Skill6.text = ObscuredPrefs.GetInt("SK6").ToString();
        Skill7.text = ObscuredPrefs.GetInt("SK7").ToString();
        Skill8.text = ObscuredPrefs.GetInt("SK8").ToString();
        ss = 2;
    }
    public void OpenSK1()
    {
        Skills.SetActive(true);
        Skills2.SetActive(false);
        ss = 1;
    }
    public void CloseSkills()
    {
        if(ss == 1)
        {
            Skills.SetActive(false);
        }
        else
        {
            Skills2.SetActive(false);
        }       
    }

    /// <summary>
    /// Called from Update on each frame where XPMin &gt;= XPMax, so a large gain levels up once per
    /// frame until caught up. Excess experience carries over because XPMin is reduced by the old
    /// XPMax before the threshold grows. Example: at level 9 with XPMin 1250 and XPMax 1100, XPMin
    /// becomes 150, the level becomes 10, and since 10 &lt; 20 XPMax becomes 1250. From level 40
    /// on, XPMax stays fixed.
    /// </summary>
    private void UpLvl()
    {
        ObscuredPrefs.SetInt("XPLvl", ObscuredPrefs.GetInt("XPLvl") + 1);
        ObscuredPrefs.SetInt("XP", ObscuredPrefs.GetInt("XP") + 1);
        ObscuredPrefs.SetInt("XPMin", ObscuredPrefs.GetInt("XPMin") - ObscuredPrefs.GetInt("XPMax"));
        if (ObscuredPrefs.GetInt("XPLvl") < 10)
        {
            ObscuredPrefs.SetInt("XPMax", ObscuredPrefs.GetInt("XPMax") + 100);
        }
        else if(ObscuredPrefs.GetInt("XPLvl") < 20)
        {
            ObscuredPrefs.SetInt("XPMax", ObscuredPrefs.GetInt("XPMax") + 150);
        }
        else if (ObscuredPrefs.GetInt("XPLvl") < 30)
        {
            ObscuredPrefs.SetInt("XPMax", ObscuredPrefs.GetInt("XPMax") + 200);
        }
        else if (ObscuredPrefs.GetInt("XPLvl") < 40)
        {
            ObscuredPrefs.SetInt("XPMax", ObscuredPrefs.GetInt("XPMax") + 250);
        }
    }
    /// <summary>
    /// Every skill purchase costs one skill point and does nothing at zero; each SK1 level adds 0.5
    /// to SHMoney.
    /// </summary>
    public void SKL1()
    {
        if(ObscuredPrefs.GetInt("XP") > 0)
        {
            ObscuredPrefs.SetInt("XP", ObscuredPrefs.GetInt("XP") - 1);
            ObscuredPrefs.SetInt("SK1", ObscuredPrefs.GetInt("SK1") + 1);
            ObscuredPrefs.SetFloat("SHMoney", ObscuredPrefs.GetFloat("SHMoney") + 0.5f);
            Skill1.text = ObscuredPrefs.GetInt("SK1").ToString();
        }
    }
    /// <summary>
    /// Each SK2 level adds 0.5 to SHXP.
    /// </summary>
    public void SKL2()
    {
        if (ObscuredPrefs.GetInt("XP") > 0)
        {
            ObscuredPrefs.SetInt("XP", ObscuredPrefs.GetInt("XP") - 1);
            ObscuredPrefs.SetInt("SK2", ObscuredPrefs.GetInt("SK2") + 1);
            ObscuredPrefs.SetFloat("SHXP", ObscuredPrefs.GetFloat("SHXP") + 0.5f);
            Skill2.text = ObscuredPrefs.GetInt("SK2").ToString();
        }
    }
    /// <summary>
    /// SKK3 counts purchases toward the next reward: every second SK3 level adds 1 to SHGameD.
    /// </summary>
    public void SKL3()
    {
        if (ObscuredPrefs.GetInt("XP") > 0)
        {
            ObscuredPrefs.SetInt("XP", ObscuredPrefs.GetInt("XP") - 1);
            ObscuredPrefs.SetInt("SK3", ObscuredPrefs.GetInt("SK3") + 1);
            ObscuredPrefs.SetInt("SKK3", ObscuredPrefs.GetInt("SKK3") + 1);
            // The equality test works only because the counter is reset to 0 whenever it reaches
            // 2.
            if (ObscuredPrefs.GetInt("SKK3") == 2)
            {
                ObscuredPrefs.SetInt("SKK3", 0);
                ObscuredPrefs.SetInt("SHGameD", ObscuredPrefs.GetInt("SHGameD") + 1);
            }
            Skill3.text = ObscuredPrefs.GetInt("SK3").ToString();
        }
    }
    public void SKL4()
    {
        if (ObscuredPrefs.GetInt("XP") > 0)
        {
            ObscuredPrefs.SetInt("XP", ObscuredPrefs.GetInt("XP") - 1);
            ObscuredPrefs.SetInt("SK4", ObscuredPrefs.GetInt("SK4") + 1);
            ObscuredPrefs.SetInt("SKK4", ObscuredPrefs.GetInt("SKK4") + 1);
            // Every second SK4 level adds 1 to SHGameP.
            if (ObscuredPrefs.GetInt("SKK4") == 2)
            {
                ObscuredPrefs.SetInt("SKK4", 0);
                ObscuredPrefs.SetInt("SHGameP", ObscuredPrefs.GetInt("SHGameP") + 1);
            }
            Skill4.text = ObscuredPrefs.GetInt("SK4").ToString();
        }
    }
    public void SKL5()
    {
        if (ObscuredPrefs.GetInt("XP") > 0)
        {
            ObscuredPrefs.SetInt("XP", ObscuredPrefs.GetInt("XP") - 1);
            ObscuredPrefs.SetInt("SK5", ObscuredPrefs.GetInt("SK5") + 1);
            ObscuredPrefs.SetInt("SKK5", ObscuredPrefs.GetInt("SKK5") + 1);
            // Every second SK5 level adds 1 to ClickGame.
            if (ObscuredPrefs.GetInt("SKK5") == 2)
            {
                ObscuredPrefs.SetInt("SKK5", 0);
                ObscuredPrefs.SetInt("ClickGame", ObscuredPrefs.GetInt("ClickGame") + 1);
            }
            Skill5.text = ObscuredPrefs.GetInt("SK5").ToString();
        }
    }
    /// <summary>
    /// Each SK6 level adds 0.5 to SHGameBug, matching the rate Start uses.
    /// </summary>
    public void SKL6()
    {
        if (ObscuredPrefs.GetInt("XP") > 0)
        {
            ObscuredPrefs.SetInt("XP", ObscuredPrefs.GetInt("XP") - 1);
            ObscuredPrefs.SetInt("SK6", ObscuredPrefs.GetInt("SK6") + 1);
            ObscuredPrefs.SetFloat("SHGameBug", ObscuredPrefs.GetFloat("SHGameBug") + 0.5f);
            Skill6.text = ObscuredPrefs.GetInt("SK6").ToString();
        }
    }
    public void SKL7()
    {
        if (ObscuredPrefs.GetInt("XP") > 0)
        {
            ObscuredPrefs.SetInt("XP", ObscuredPrefs.GetInt("XP") - 1);
            ObscuredPrefs.SetInt("SK7", ObscuredPrefs.GetInt("SK7") + 1);
            ObscuredPrefs.SetInt("SKK7", ObscuredPrefs.GetInt("SKK7") + 1);
            // Every fourth SK7 level adds 1 to ClickMoney.
            if (ObscuredPrefs.GetInt("SKK7") == 4)
            {
                ObscuredPrefs.SetInt("SKK7", 0);
                ObscuredPrefs.SetInt("ClickMoney", ObscuredPrefs.GetInt("ClickMoney") + 1);
            }
            Skill7.text = ObscuredPrefs.GetInt("SK7").ToString();
        }
    }
    public void SKL8()
    {
        if (ObscuredPrefs.GetInt("XP") > 0)
        {
            ObscuredPrefs.SetInt("XP", ObscuredPrefs.GetInt("XP") - 1);
            ObscuredPrefs.SetInt("SK8", ObscuredPrefs.GetInt("SK8") + 1);
            ObscuredPrefs.SetInt("SKK8", ObscuredPrefs.GetInt("SKK8") + 1);
            // Every third SK8 level adds 1 to ClickXP.
            if (ObscuredPrefs.GetInt("SKK8") == 3)
            {
                ObscuredPrefs.SetInt("SKK8", 0);
                ObscuredPrefs.SetInt("ClickXP", ObscuredPrefs.GetInt("ClickXP") + 1);
            }
            Skill8.text = ObscuredPrefs.GetInt("SK8").ToString();
        }
    }



    /// <summary>
    /// Each frame redraws from the stored keys, then caps money, levels up, and ticks the cooldowns
    /// in that order.
    /// </summary>
    private void Update()
    {
        Money.text = ObscuredPrefs.GetInt("Money").ToString();
        Chip.text = ObscuredPrefs.GetInt("Chip").ToString();
        Money2.text = ObscuredPrefs.GetInt("Money").ToString();
        Chip2.text = ObscuredPrefs.GetInt("Chip").ToString();
        XP.text = ObscuredPrefs.GetInt("XPMin") + "/" + ObscuredPrefs.GetInt("XPMax");
        Lvl.text = ObscuredPrefs.GetInt("XPLvl").ToString();
        Dowlands.text = ObscuredPrefs.GetInt("GameDowlands").ToString();
        Popul.text = ObscuredPrefs.GetInt("GamePopul").ToString();
        CreatGame.text = "Создано игр: " + ObscuredPrefs.GetInt("CreatGame");
        Ochki.text = ObscuredPrefs.GetInt("XP").ToString();
        Ochki2.text = ObscuredPrefs.GetInt("XP").ToString();

        NameComp.text = ObscuredPrefs.GetString("NameComp");

        // Money is capped at one billion, below the int limit; the cap applies after this frame's
        // text was set, so an over-cap value can show for one frame.
        if (ObscuredPrefs.GetInt("Money") > 1000000000)
        {
            ObscuredPrefs.SetInt("Money", 1000000000);
        }

        // Only one level is applied per frame; UpLvl lowers XPMin, so the check runs again next
        // frame.
        if (ObscuredPrefs.GetInt("XPMin") >= ObscuredPrefs.GetInt("XPMax"))
        {
            UpLvl();
        }

        // The cooldown ticks only while positive; once it goes below zero it stops, and MoneyBonus
        // sees it as ready. Saving the floor each frame lets Start resume it, e.g. B1 = 45.8 is
        // stored as 45.
        if(B1 > 0)
        {
            B1 -= Time.deltaTime;
            ObscuredPrefs.SetInt("Timer1", Mathf.FloorToInt(B1));
        }
        // Same countdown for the chip bonus, saved to Timer2.
        if (B2 > 0)
        {
            B2 -= Time.deltaTime;
            ObscuredPrefs.SetInt("Timer2", Mathf.FloorToInt(B2));
        }
    }
}
