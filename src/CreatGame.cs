/*
 * Runs the game-creation loop. A player with a computer (ShopPC above 0) picks a genre and starts
 * a creation whose countdown is kept in the ObscuredPrefs keys ChasGame, MinGame and SecGame. When
 * Update sees the countdown reach zero it unlocks the CR button, and CRGame rolls popularity and
 * downloads, adds them to the saved totals and shows the result panel. The GGCreat key is the
 * shared flag: 1 while a creation counts down, set by OpenGameCreat and cleared by CloseEGC or
 * SpeedBoost. The panel methods toggle the same GameObjects and lock the Shop, MiniGame and Skills
 * buttons while a creation screen is open.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
public class CreatGame : MonoBehaviour
{

    /// <summary>
    /// Popularity step taken from the saved GamePopul; it widens both roll ranges in CRGame.
    /// </summary>
    public int RandomPStat;
    public int RandomDStat;
    /// <summary>
    /// Final popularity and download gains of the last CRGame call, shown in Popul and Dowlands.
    /// </summary>
    public int RPS;
    public int RDS;
    /// <summary>
    /// Roll from 0 to 100 compared against the SHGameBug percentage.
    /// </summary>
    public float RandomBug;
    /// <summary>
    /// Seconds left before Update takes the next second off SecGame; it is reset to 1 after each
    /// tick.
    /// </summary>
    public float Time1;

    public Text Popul;
    public Text Dowlands;
    public Text Bug;
    public Text RT;
    public Text Error;
    public Text TimeText;
    public Text Cena;
    public Text Janr;

    public GameObject Speed;
    public GameObject GameCreat;
    public GameObject Monitor;
    public GameObject ErrorPanel;
    public GameObject EndGameCreat;
    public GameObject OneCRPanel;
    public GameObject INF;

    public Button CR;
    public Button Shop;
    public Button MiniGame;
    public Button Skills;

    /// <summary>
    /// Genre index from 0 to 5, stepped by PCR and LCR and saved as JanrGame by OpenGameCreat.
    /// </summary>
    public int JanrInt;
    /// <summary>
    /// OpenCRPane reads indexes 0 to 2, so this needs at least three sprites.
    /// </summary>
    public Sprite[] monitor;


    public void CRGame()
    {
        // Counter of finished games, only incremented in this class.
        ObscuredPrefs.SetInt("CreatGame", ObscuredPrefs.GetInt("CreatGame") + 1);
        Monitor.SetActive(false);

        // With GamePopul 400, RandomPStat is 10 and RandomDStat is 5; anything below 40 gives 0
        // for both.
        RandomPStat = Mathf.FloorToInt(ObscuredPrefs.GetInt("GamePopul") / 40);
        RandomDStat = Mathf.FloorToInt(ObscuredPrefs.GetInt("GamePopul") / 80);
        RandomBug = Random.Range(0f, 100f);

        // Integer Random.Range excludes its upper bound, so with RandomPStat 10 RPS is 20..37 and
        // RDS is 50..99 plus 5, giving 55..104. Both use the popularity from before this game is
        // added.
        RPS = Random.Range(10 + RandomPStat * 1, 18 + RandomPStat * 2);
        RDS = Random.Range(20 + RandomPStat * 3, 30 + RandomPStat * 7) + RandomDStat;

        // A roll above SHGameBug takes the halved branch. Otherwise an SHGameBug below 85 gives
        // 1.5 times and 85 or more gives the plain amount.
        if (ObscuredPrefs.GetFloat("SHGameBug") < RandomBug)
        {
            // SHGameP and SHGameD are percentages; e.g. RPS 150 with SHGameP 20 gives
            // (150 + 150*20/100)/2 = 90.
            RPS = Mathf.FloorToInt((RPS + RPS * ObscuredPrefs.GetInt("SHGameP") / 100)/2);
            RDS = Mathf.FloorToInt((RDS + RDS * ObscuredPrefs.GetInt("SHGameD") / 100)/2);
            // When the saved genre equals a roll of 0..5, one chance in six, both gains triple.
            if (ObscuredPrefs.GetInt("JanrGame") == Random.Range(0, 6))
            {
                RPS = RPS * 3;
                RDS = RDS * 3;
            }
            
            ObscuredPrefs.SetInt("GamePopul", ObscuredPrefs.GetInt("GamePopul") + RPS);
            ObscuredPrefs.SetInt("GameDowlands", ObscuredPrefs.GetInt("GameDowlands") + RDS);
            // Money is paid after the new total is saved. Integer division pays nothing below 2000
            // popularity, and at 4500 it adds 2 × RDS. This branch tests >= 1000 while the other
            // two test > 1000.
            if (ObscuredPrefs.GetInt("GamePopul") >= 1000)
            {
                ObscuredPrefs.SetInt("Money", ObscuredPrefs.GetInt("Money") + RDS * (ObscuredPrefs.GetInt("GamePopul") / 2000));
            }
            Popul.text = RPS.ToString();
            Dowlands.text = RDS.ToString();
            Bug.text = "В игре обнаружены баги, поэтому кол-во загрузок и популярность уменьшены в 2 раза";
            EndGameCreat.SetActive(true);
        }

        else if (ObscuredPrefs.GetFloat("SHGameBug") < 85)
        {
            // For example, RPS 30 with SHGameP 20 gives 30 + 6 = 36, and 36 × 1.5 = 54.
            RPS = Mathf.FloorToInt((RPS + RPS * ObscuredPrefs.GetInt("SHGameP") / 100)*1.5f);
            RDS = Mathf.FloorToInt((RDS + RDS * ObscuredPrefs.GetInt("SHGameD") / 100)*1.5f);
            if (ObscuredPrefs.GetInt("JanrGame") == Random.Range(0, 6))
            {
                RPS = RPS * 3;
                RDS = RDS * 3;
            }
            ObscuredPrefs.SetInt("GamePopul", ObscuredPrefs.GetInt("GamePopul") + RPS);
            ObscuredPrefs.SetInt("GameDowlands", ObscuredPrefs.GetInt("GameDowlands") + RDS);
            if (ObscuredPrefs.GetInt("GamePopul") > 1000)
            {
                ObscuredPrefs.SetInt("Money", ObscuredPrefs.GetInt("Money") + RDS * (ObscuredPrefs.GetInt("GamePopul") / 2000));
            }
            Popul.text = RPS.ToString();
            Dowlands.text = RDS.ToString();
            Bug.text = "Баги? Их очень мало! Кол-во скачиваний и популярность увеличены в 1.5 раза";
            EndGameCreat.SetActive(true);
        }
        else
        {
            // Only the skill percentages apply here, e.g. RDS 60 with SHGameD 10 gives 66.
            RPS = Mathf.FloorToInt(RPS + RPS * ObscuredPrefs.GetInt("SHGameP") / 100);
            RDS = Mathf.FloorToInt(RDS + RDS * ObscuredPrefs.GetInt("SHGameD") / 100);
            if (ObscuredPrefs.GetInt("JanrGame") == Random.Range(0, 6))
            {
                RPS = RPS * 3;
                RDS = RDS * 3;
            }
            ObscuredPrefs.SetInt("GamePopul", ObscuredPrefs.GetInt("GamePopul") + RPS);
            ObscuredPrefs.SetInt("GameDowlands", ObscuredPrefs.GetInt("GameDowlands") + RDS);
            if (ObscuredPrefs.GetInt("GamePopul") > 1000)
            {
                ObscuredPrefs.SetInt("Money", ObscuredPrefs.GetInt("Money") + RDS * (ObscuredPrefs.GetInt("GamePopul") / 2000));
            }
            Popul.text = RPS.ToString();
            Dowlands.text = RDS.ToString();
            Bug.text = "Багов нет, спите спокойно";
            EndGameCreat.SetActive(true);
        }
    }
    /// <summary>
    /// Needs a computer (ShopPC above 0) or shows an error. Time is added only when no creation is
    /// running (GGCreat 0), so reopening during a countdown does not extend it.
    /// </summary>
    public void OpenGameCreat()
    {
        if (ObscuredPrefs.GetInt("ShopPC") > 0)
        {
            OneCRPanel.SetActive(false);
            GameCreat.SetActive(true);
            Monitor.SetActive(true);
            ObscuredPrefs.SetInt("JanrGame", JanrInt);
            if (ObscuredPrefs.GetInt("GGCreat") == 0)
            {
                GameCreat.SetActive(true);
                Monitor.SetActive(true);
                // AllTimeGame grows by 8 on every start and is not reset in this class, so each
                // new creation lasts longer than the one before.
                ObscuredPrefs.SetInt("AllTimeGame", ObscuredPrefs.GetInt("AllTimeGame") + 8);
                if (ObscuredPrefs.GetInt("AllTimeGame") > 59)
                {
                    // Splits AllTimeGame into hours, minutes and seconds: 64 gives 1 minute 4
                    // seconds, and 3608 gives MinGame 60, then ChasGame 1, SecGame 8 and MinGame
                    // 0.
                    ObscuredPrefs.SetInt("MinGame", ObscuredPrefs.GetInt("AllTimeGame") / 60);
                    if (ObscuredPrefs.GetInt("MinGame") > 59)
                    {
                        ObscuredPrefs.SetInt("ChasGame", ObscuredPrefs.GetInt("MinGame") / 60);
                        // SecGame is taken from the full minute count before the next step removes
                        // the hours from MinGame.
                        ObscuredPrefs.SetInt("SecGame", ObscuredPrefs.GetInt("AllTimeGame") - 60 * ObscuredPrefs.GetInt("MinGame"));
                        ObscuredPrefs.SetInt("MinGame", ObscuredPrefs.GetInt("MinGame") - 60 * ObscuredPrefs.GetInt("ChasGame"));
                    }
                    else
                    {
                        ObscuredPrefs.SetInt("ChasGame", 0);
                        ObscuredPrefs.SetInt("SecGame", ObscuredPrefs.GetInt("AllTimeGame") - 60 * ObscuredPrefs.GetInt("MinGame"));
                    }
                }
                else
                {
                    // Below 60, the whole AllTimeGame is added to whatever SecGame holds, e.g. 0 +
                    // 8 on the first start.
                    ObscuredPrefs.SetInt("SecGame", ObscuredPrefs.GetInt("SecGame") + ObscuredPrefs.GetInt("AllTimeGame"));
                }
                // Marks a creation as running, which makes Update count down.
                ObscuredPrefs.SetInt("GGCreat", 1);
            }
            else
            {
                GameCreat.SetActive(true);
                Monitor.SetActive(true);
            }
            Shop.interactable = false;
            MiniGame.interactable = false;
            Skills.interactable = false;
            INF.SetActive(false);
        }
        else
        {
            ErrorPanel.SetActive(true);
            Error.text = "Чтобы создавать игры у вас должен быть компьютер";
        }
    }

    /// <summary>
    /// With no creation running, only the first-step panel is hidden.
    /// </summary>
    public void CloseGameCreat()
    {
        if (ObscuredPrefs.GetInt("GGCreat") == 1)
        {
            GameCreat.SetActive(false);
            Monitor.SetActive(false);
        }
        else
        {
            OneCRPanel.SetActive(false);
        }

        Shop.interactable = true;
        MiniGame.interactable = true;
        Skills.interactable = true;
        RT.text = "Меню";
        INF.SetActive(true);
    }
    /// <summary>
    /// Shows the running creation screen when GGCreat is 1, or otherwise the setup panel with a
    /// price.
    /// </summary>
    public void OpenCRPane()
    {
       
        if (ObscuredPrefs.GetInt("GGCreat") == 1)
        {
            GameCreat.SetActive(true);
            Monitor.SetActive(true);
            RT.text = "Создание игры";
        }
        else
        {
            OneCRPanel.SetActive(true);
            RT.text = "Создание игры";
            if (ObscuredPrefs.GetInt("GamePopul") > 2000)
            {
                // The price is GamePopul / 2000 in whole steps, e.g. 5000 shows 2; at 2000 or less
                // it is free.
                Cena.text = (ObscuredPrefs.GetInt("GamePopul") / 2000) + "РУБ";
            }
            else
            {
                Cena.text = "Бесплатная";
            }
        }
        // ShopPC above 4 picks sprite 2, 3 or 4 picks sprite 1, and 2 picks sprite 0. At 1 the
        // current sprite is kept.
        if (ObscuredPrefs.GetInt("ShopPC") > 4)
        {
            Monitor.GetComponent<SpriteRenderer>().sprite = monitor[2];
        }
        else if (ObscuredPrefs.GetInt("ShopPC") > 2)
        {
            Monitor.GetComponent<SpriteRenderer>().sprite = monitor[1];
        }
        else if (ObscuredPrefs.GetInt("ShopPC") > 1)
        {
            Monitor.GetComponent<SpriteRenderer>().sprite = monitor[0];
        }

        Shop.interactable = false;
        MiniGame.interactable = false;
        Skills.interactable = false;
        INF.SetActive(false);
    }

    public void OpenSpeed()
    {
        Speed.SetActive(true);
        Monitor.SetActive(false);
    }

    /// <summary>
    /// Spends one Chip to end the countdown. Zeroed time lets the zero check in Update unlock CR,
    /// and GGCreat 0 stops the ticking.
    /// </summary>
    public void SpeedBoost()
    {
        if (ObscuredPrefs.GetInt("Chip") > 0)
        {
            ObscuredPrefs.SetInt("Chip", ObscuredPrefs.GetInt("Chip") - 1);
            ObscuredPrefs.SetInt("SecGame", 0);
            ObscuredPrefs.SetInt("MinGame", 0);
            ObscuredPrefs.SetInt("ChasGame", 0);
            ObscuredPrefs.SetInt("GGCreat", 0);
        }
        else
        {
            ErrorPanel.SetActive(true);
            Error.text = "Вам не хватает чипов для ускорения";
        }
    }

    public void CloseSpeed()
    {
        Speed.SetActive(false);
        Monitor.SetActive(true);
    }

    /// <summary>
    /// Clearing GGCreat lets the next OpenGameCreat add time and start a new countdown.
    /// </summary>
    public void CloseEGC()
    {
        EndGameCreat.SetActive(false);
        GameCreat.SetActive(false);

        Shop.interactable = true;
        MiniGame.interactable = true;
        Skills.interactable = true;
        RT.text = "Меню";
        INF.SetActive(true);
        ObscuredPrefs.SetInt("GGCreat", 0);
    }

    /// <summary>
    /// Steps forward through six genres, wrapping from 5 to 0, and updates the label.
    /// </summary>
    public void PCR()
    {
        JanrInt++;
        if (JanrInt > 5)
        {
            JanrInt = 0;
        }
        if (JanrInt == 0)
        {
            Janr.text = "Викторина";
        }

        if (JanrInt == 1)
        {
            Janr.text = "Симулятор";
        }

        if (JanrInt == 2)
        {
            Janr.text = "Аркада";
        }

        if (JanrInt == 3)
        {
            Janr.text = "RPG";
        }

        if (JanrInt == 4)
        {
            Janr.text = "Стратегия";
        }

        if (JanrInt == 5)
        {
            Janr.text = "Хоррор";
        }
    }

    /// <summary>
    /// Steps backward through the same six genres, wrapping from 0 to 5.
    /// </summary>
    public void LCR()
    {
        JanrInt--;
        if (JanrInt < 0)
        {
            JanrInt = 5;
        }
        if (JanrInt == 0)
        {
            Janr.text = "Викторина";
        }

        if (JanrInt == 1)
        {
            Janr.text = "Симулятор";
        }

        if (JanrInt == 2)
        {
            Janr.text = "Аркада";
        }

        if (JanrInt == 3)
        {
            Janr.text = "RPG";
        }

        if (JanrInt == 4)
        {
            Janr.text = "Стратегия";
        }

        if (JanrInt == 5)
        {
            Janr.text = "Хоррор";
        }

    }


    void Update()
    {
        // Refreshes the timer label every frame from the saved values, before this frame's tick.
        TimeText.text = ObscuredPrefs.GetInt("ChasGame") + " часов " + ObscuredPrefs.GetInt("MinGame") + " минут " + ObscuredPrefs.GetInt("SecGame") + " секунд";
        if (ObscuredPrefs.GetInt("GGCreat") == 1)
        {
            // Counts real seconds with deltaTime; each time Time1 runs out, one second comes off
            // SecGame.
            Time1 -= Time.deltaTime;
            if (Time1 <= 0)
            {
                Time1 = 1;
                ObscuredPrefs.SetInt("SecGame", ObscuredPrefs.GetInt("SecGame") - 1);
            }
            // A negative SecGame borrows a minute and resets to 59; a negative MinGame borrows an
            // hour the same way while one is left.
            if (ObscuredPrefs.GetInt("SecGame") < 0)
            {
                ObscuredPrefs.SetInt("MinGame", ObscuredPrefs.GetInt("MinGame") - 1);
                ObscuredPrefs.SetInt("SecGame", 59);

                if (ObscuredPrefs.GetInt("MinGame") < 0 && ObscuredPrefs.GetInt("ChasGame") > 0)
                {
                    ObscuredPrefs.SetInt("ChasGame", ObscuredPrefs.GetInt("ChasGame") - 1);
                    ObscuredPrefs.SetInt("MinGame", 59);
                }
            }
        }
        // The non-short-circuit & evaluates all three reads. When every part is at or below zero,
        // the timer is clamped to 0, the monitor is hidden and CR is enabled.
        if (ObscuredPrefs.GetInt("ChasGame") <= 0 & ObscuredPrefs.GetInt("MinGame") <= 0 & ObscuredPrefs.GetInt("SecGame") <= 0)
        {
            ObscuredPrefs.SetInt("SecGame", 0);
            ObscuredPrefs.SetInt("MinGame", 0);
            ObscuredPrefs.SetInt("ChasGame", 0);
            Monitor.SetActive(false);
            CR.interactable = true;
        }

        else if (ObscuredPrefs.GetInt("ChasGame") <= 0 & ObscuredPrefs.GetInt("MinGame") < 0 & ObscuredPrefs.GetInt("SecGame") >= 0)
        {
            // Catches MinGame below zero with no hours left, which the borrow above can leave, and
            // ends the countdown the same way.
            ObscuredPrefs.SetInt("SecGame", 0);
            ObscuredPrefs.SetInt("MinGame", 0);
            ObscuredPrefs.SetInt("ChasGame", 0);
            Monitor.SetActive(false);
            CR.interactable = true;
        }
        else
        {
            // Any time left keeps the CR button locked.
            CR.interactable = false;
        }
    }

}
