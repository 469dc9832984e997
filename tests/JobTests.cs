/*
 * Drives the start program's Scene from xUnit. Each test writes a save into ObscuredPrefs, builds
 * a Scene over it with Start, feeds it input lines with Do, and checks the captured console text
 * or the saved values. Printed empties the capture after every read, so each call returns only its
 * own output. Calling Start again inside a test rebuilds the scene over what the earlier scene
 * saved, which is how restarts are checked. Assertions on printed lines rely on Scene printing a
 * value only when it changes, so a line appears only in the step that changed it.
 */
using System;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using Xunit;

// All tests share the one ObscuredPrefs store and the console.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of shared/JOBS.md, played through the start program's scene with the lines a player
/// types, and checked on what the screen prints and on the saved values.
/// </summary>
public class JobTests : IDisposable
{
    private readonly StringWriter output = new StringWriter();
    /// <summary>
    /// The real console, kept so that Dispose can put it back.
    /// </summary>
    private readonly TextWriter console = Console.Out;
    /// <summary>
    /// The latest scene. Each Start replaces it, while the save in ObscuredPrefs stays.
    /// </summary>
    private Scene scene;

    public JobTests()
    {
        // xUnit makes a new instance for every test, so each test begins with an empty store and
        // no prefs file.
        ObscuredPrefs.DeleteAll();
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    /// <summary>Writes the save (key, value pairs), starts a scene over it and returns what it printed.</summary>
    private string Start(params object[] save)
    {
        // Arguments come in key, value pairs. A float value is saved with SetFloat and any other
        // value is cast to int, so a value of another type throws and an odd count reads past the
        // end. Keys written earlier stay, so Start() with no pairs is a restart over the current
        // save.
        for (int i = 0; i < save.Length; i += 2)
        {
            if (save[i + 1] is float chance)
            {
                ObscuredPrefs.SetFloat((string)save[i], chance);
            }
            else
            {
                ObscuredPrefs.SetInt((string)save[i], (int)save[i + 1]);
            }
        }
        scene = new Scene();
        return Printed();
    }

    private string Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            scene.Run(line);
        }
        return Printed();
    }

    private string Printed()
    {
        string text = output.ToString();
        // Clearing the buffer is what makes each Start or Do return only what it printed itself.
        output.GetStringBuilder().Clear();
        return text;
    }

    private static int Pref(string key)
    {
        // A missing key reads as 0.
        return ObscuredPrefs.GetInt(key);
    }

    [Fact]
    public void NewStudioIsNamedWithTwoChipsAndNotOfferedAgain()
    {
        Assert.Contains("MXO.CreatComp shown", Start());
        string made = Do("type MXO.NameCompCreat Pixel Forge", "click MXO.NewGame");
        Assert.Contains("MXO.Chip = \"2\"", made);
        Assert.Contains("MXO.XP = \"0/200\"", made);
        Assert.Contains("MXO.NameComp = \"Pixel Forge\"", made);
        Assert.Contains("MXO.CreatComp hidden", made);
        // The restart runs over the save that NewGame wrote, and the studio window is no longer
        // offered.
        Assert.DoesNotContain("MXO.CreatComp shown", Start());
    }

    [Fact]
    public void WelcomeGiftAddsThreeChipsOnce()
    {
        Assert.Contains("MXO.NewGameO shown", Start("Chip", 2));
        string gift = Do("click MXO.CloseNewGameO");
        // Two chips from the save plus the gift of three make 5. After a restart the gift window
        // is not shown again.
        Assert.Contains("MXO.Chip = \"5\"", gift);
        Assert.Contains("MXO.NewGameO hidden", gift);
        Assert.DoesNotContain("MXO.NewGameO shown", Start());
    }

    [Fact]
    public void StatusShowsTheSaveAndLevelsUpWithTheExcessCarried()
    {
        // The save key XP holds the skill points shown in MXO.Ochki, while XPMin and XPMax make up
        // the MXO.XP line.
        string shown = Start("XPLvl", 1, "XPMax", 200, "XPMin", 230, "Money", 1500000000, "Chip", 4, "GameDowlands", 9,
            "GamePopul", 7, "CreatGame", 3, "XP", 2);
        foreach (string text in new[] { "MXO.Money = \"1500000000\"", "MXO.Chip = \"4\"", "MXO.XP = \"230/200\"",
            "MXO.Dowlands = \"9\"", "MXO.Popul = \"7\"", "MXO.CreatGame = \"Создано игр: 3\"", "MXO.Ochki = \"2\"" })
        {
            Assert.Contains(text, shown);
        }
        // wait 0 runs only the frame that Run always adds. The test expects the excess to carry
        // over (230 - 200 = 30) against a new threshold of 300, the level to become 2, the skill
        // points to go from 2 to 3, and the money to read 1000000000.
        string next = Do("wait 0");
        Assert.Contains("MXO.XP = \"30/300\"", next);
        Assert.Contains("MXO.Lvl = \"2\"", next);
        Assert.Contains("MXO.Ochki = \"3\"", next);
        Assert.Contains("MXO.Money = \"1000000000\"", next);
    }

    [Theory]
    [InlineData(9, 150)]
    [InlineData(19, 200)]
    [InlineData(29, 250)]
    [InlineData(39, 0)]
    public void LevelUpGrowsTheThresholdByLevelBand(int level, int growth)
    {
        // XPMin equal to XPMax already levels up during Start. For example, level 19 with a
        // threshold of 1000 becomes level 20 with a threshold of 1200.
        Start("XPLvl", level, "XPMax", 1000, "XPMin", 1000);
        Assert.Equal(level + 1, Pref("XPLvl"));
        Assert.Equal(1000 + growth, Pref("XPMax"));
        Assert.Equal(0, Pref("XPMin"));
    }

    [Fact]
    public void SaveFromBeforeBugChanceIsCreditedOnce()
    {
        // The save has ShopPeople4, ShopTransport and SK6 but no SHGameBug. The first start is
        // expected to derive 42 from them, and the restart must not add the bonus a second time.
        Start("ShopPeople4", 1, "ShopTransport", 3, "SK6", 4);
        Assert.Equal(42f, ObscuredPrefs.GetFloat("SHGameBug"));
        Start();
        Assert.Equal(42f, ObscuredPrefs.GetFloat("SHGameBug"));
    }

    [Fact]
    public void BonusesPayThenMakeThePlayerWait()
    {
        Start("XPMax", 200);
        Assert.Contains("MXO.Money = \"500\"", Do("click MXO.MoneyBonus"));
        // wait 10 runs 160 frames of 1/16 second. Together with the frames of the click lines, the
        // refused click is expected to report 289 seconds left.
        string refused = Do("wait 10", "click MXO.MoneyBonus");
        Assert.Contains("MXO.ErrorPanel shown", refused);
        Assert.Contains("MXO.Error = \"До получения бонуса осталось: 289 сек\"", refused);
        Assert.Contains("MXO.Chip = \"1\"", Do("click MXO.ChipBonus"));
        // The chip bonus is refused on an immediate second click with a longer wait of 479
        // seconds.
        Assert.Contains("осталось: 479 сек", Do("click MXO.ChipBonus"));
        // A further 290 seconds gets past the money bonus wait, and the second payment brings the
        // money from 500 to 1000.
        Assert.Contains("MXO.Money = \"1000\"", Do("wait 290", "click MXO.MoneyBonus"));
    }

    [Fact]
    public void BonusWaitGoesOnAfterARestart()
    {
        Start("XPMax", 200);
        // After 100 seconds Timer1 is saved as 199. The restart continues from it, and the first
        // click reports 198 rather than a fresh wait.
        Do("click MXO.MoneyBonus", "wait 100");
        Assert.Equal(199, Pref("Timer1"));
        Start();
        Assert.Contains("осталось: 198 сек", Do("click MXO.MoneyBonus"));
        Assert.Contains("MXO.Money = \"1000\"", Do("wait 199", "click MXO.MoneyBonus"));
    }

    [Fact]
    public void ChipBecomesTwoSkillPointsWhileChipsLast()
    {
        Start("XPMax", 200, "Chip", 1);
        Assert.Contains("MXO.ObmenOchkov shown", Do("click MXO.SKOpen"));
        string traded = Do("click MXO.SKObmen");
        Assert.Contains("MXO.Chip = \"0\"", traded);
        Assert.Contains("MXO.Ochki = \"2\"", traded);
        // With no chips left the exchange changes nothing, so nothing at all is printed.
        Assert.Equal("", Do("click MXO.SKObmen"));
        Assert.Contains("MXO.ObmenOchkov hidden", Do("click MXO.SKClose"));
    }

    [Fact]
    public void SkillsSpendAPointOnTheirEffect()
    {
        // XP 2 gives two skill points. SKL1 spends one and SKL6 the other, so SKL8 afterwards has
        // none to spend and prints nothing.
        Start("XPMax", 200, "XP", 2, "SK6", 3, "NewGameO1", 1);
        string opened = Do("click MXO.OpenSkills");
        Assert.Contains("MXO.Skills shown", opened);
        Assert.Contains("MXO.Skill1 = \"0\"", opened);
        Assert.Contains("MXO.Skill1 = \"1\"", Do("click MXO.SKL1"));
        Assert.Equal(0.5f, ObscuredPrefs.GetFloat("SHMoney"));
        string second = Do("click MXO.OpenSK2");
        Assert.Contains("MXO.Skills2 shown", second);
        Assert.Contains("MXO.Skill6 = \"3\"", second);
        Assert.Contains("MXO.Ochki = \"0\"", Do("click MXO.SKL6"));
        Assert.Equal(0.5f, ObscuredPrefs.GetFloat("SHGameBug"));
        Assert.Equal("", Do("click MXO.SKL8"));
        Assert.Contains("MXO.Skills2 hidden", Do("click MXO.CloseSkills"));
        // After switching back to the first page, CloseSkills hides Skills, just as the earlier
        // close from the second page hid Skills2.
        Do("click MXO.OpenSK2", "click MXO.OpenSK1");
        Assert.Contains("MXO.Skills hidden", Do("click MXO.CloseSkills"));
    }

    [Fact]
    public void SkillCountersPayOnEverySecondThirdOrFourthBuy()
    {
        Start("XPMax", 200, "XP", 20);
        string[] gains = { "SHGameD", "SHGameP", "ClickGame", "ClickMoney", "ClickXP" };
        // Fourteen clicks in all each spend one point: 20 - 14 = 6, as checked below. In this
        // batch SKL3, SKL4 and SKL5 are bought once, SKL7 three times and SKL8 twice, and none of
        // the five counters pays yet.
        Do("click MXO.SKL2", "click MXO.SKL3", "click MXO.SKL4", "click MXO.SKL5", "click MXO.SKL7", "click MXO.SKL7",
            "click MXO.SKL7", "click MXO.SKL8", "click MXO.SKL8");
        Assert.Equal(new[] { 0, 0, 0, 0, 0 }, gains.Select(Pref));
        Assert.Equal(0.5f, ObscuredPrefs.GetFloat("SHXP"));
        // One more buy each is the second for SKL3 to SKL5, the fourth for SKL7 and the third for
        // SKL8, and every counter then pays 1.
        Do("click MXO.SKL3", "click MXO.SKL4", "click MXO.SKL5", "click MXO.SKL7", "click MXO.SKL8");
        Assert.Equal(new[] { 1, 1, 1, 1, 1 }, gains.Select(Pref));
        Assert.Equal(6, Pref("XP"));
    }

    [Fact]
    public void WorkChoiceNeedsTheLevelAndTheErrorBringsTheSavedJobBack()
    {
        // Level 10 opens the second job but not the third, which needs level 20.
        Start("XPMax", 200, "XPLvl", 10);
        string opened = Do("click PanelScript.OpenWorks");
        Assert.Contains("W1ICON shown", opened);
        Assert.Contains("PanelScript.WorkText = \"Чтобы заработать деньги кликайте по бутылке\"", opened);
        // The error hides the job icon. Closing it shows the icon of the saved job again, which is
        // W1ICON while Works is 0.
        string refused = Do("click PanelScript.W3A");
        Assert.Contains("W1ICON hidden", refused);
        Assert.Contains("PanelScript.Error shown", refused);
        Assert.Contains("PanelScript.ErrorText = \"Чтобы открыть этот заработок вам нужно достичь 20 лвла\"", refused);
        string back = Do("click PanelScript.CloseError");
        Assert.Contains("W1ICON shown", back);
        Assert.Contains("PanelScript.Error hidden", back);
        string switched = Do("click PanelScript.W2A");
        Assert.Contains("W2ICON shown", switched);
        Assert.Contains("W1ICON hidden", switched);
        // Works stores the job's index: 0 for W1 and 1 for W2.
        Assert.Equal(1, Pref("Works"));
        string closed = Do("click PanelScript.CloseWorks");
        Assert.Contains("W2ICON hidden", closed);
        Assert.Contains("PanelScript.Works hidden", closed);
    }

    [Theory]
    [InlineData("W2A", 10, 1, "W2ICON")]
    [InlineData("W3A", 20, 2, "W3ICON")]
    [InlineData("W4A", 30, 3, "W4ICON")]
    [InlineData("W5A", 40, 4, "W5ICON")]
    public void EachWorkOpensAtItsLevel(string work, int level, int saved, string icon)
    {
        // One level short is refused and Works stays 0. The restart keeps XPMax 200 from the first
        // save and changes only the level.
        Start("XPMax", 200, "XPLvl", level - 1);
        Assert.Contains("достичь " + level + " лвла", Do("click PanelScript." + work));
        Assert.Equal(0, Pref("Works"));
        Start("XPLvl", level);
        Assert.Contains(icon + " shown", Do("click PanelScript." + work));
        Assert.Equal(saved, Pref("Works"));
    }

    [Fact]
    public void WorkTapEarnsMoneyAndXPWithAPopup()
    {
        Start("XPMax", 200);
        Do("click PanelScript.OpenWorks");
        // A first-job tap pays 1 money and 1 XP, and the popup made for it is printed as +1.
        string tapped = Do("tap W1ICON");
        Assert.Contains("MXO.Money = \"1\"", tapped);
        Assert.Contains("MXO.XP = \"1/200\"", tapped);
        Assert.Contains("popup \"+1\"", tapped);
        Do("click PanelScript.CloseWorks");
        // Once the work window is closed the icon is hidden, so the tap never reaches the script
        // and the saved money stays 1.
        Assert.Contains("W1ICON is hidden", Do("tap W1ICON"));
        Assert.Equal(1, Pref("Money"));
    }

    [Theory]
    [InlineData(0, "W1ICON", 1, 1)]
    [InlineData(1, "W2ICON", 8, 6)]
    [InlineData(2, "W3ICON", 16, 12)]
    [InlineData(3, "W4ICON", 24, 18)]
    [InlineData(4, "W5ICON", 32, 24)]
    public void TapsPayByTierPlusClickBonusesDoubledOnTheirChance(int works, string icon, int money, int xp)
    {
        // Chances of 100 double every tap, so the expected pay is (tier + ClickMoney) * 2 and
        // (tier XP + ClickXP) * 2. For example, W2ICON gives (8 + 2) * 2 = 20 money and (6 + 3) *
        // 2 = 18 XP. The large XPMax keeps a level-up from resetting XPMin.
        Start("XPMax", 100000, "Works", works, "ClickMoney", 2, "ClickXP", 3, "SHMoney", 100f, "SHXP", 100f);
        Do("click PanelScript.OpenWorks");
        Assert.Contains("popup \"+" + (money + 2) * 2 + "\"", Do("tap " + icon));
        Assert.Equal((money + 2) * 2, Pref("Money"));
        Assert.Equal((xp + 3) * 2, Pref("XPMin"));
    }

    [Fact]
    public void EveryTwoHundredthWorkTapShowsAnInterstitial()
    {
        Start("XPMax", 100000);
        Do("click PanelScript.OpenWorks");
        // Taps 1 to 199 show no ad, the 200th shows one, and the 16 frames of wait 1 show no
        // further ad.
        Assert.DoesNotContain("interstitial", Do(Enumerable.Repeat("tap W1ICON", 199).ToArray()));
        Assert.Contains("interstitial shown: YOUR_CLICK_MONEY_INTERSTITIAL_AD_UNIT_ID", Do("tap W1ICON"));
        Assert.DoesNotContain("interstitial", Do("wait 1"));
    }

    [Fact]
    public void MenusOpenAndCloseWithTheirTitle()
    {
        Start();
        Assert.Contains("PanelScript.Prochee shown", Do("click PanelScript.OpenProchee"));
        Assert.Contains("PanelScript.Bank shown", Do("click PanelScript.OpenBank"));
        Assert.Contains("PanelScript.NameMenu = \"Бизнес\"", Do("click PanelScript.OpenBiznes"));
        // Closing the business menu is expected to restore the main title and show INF again;
        // opening the shop hides INF.
        string closed = Do("click PanelScript.CloseBiznes");
        Assert.Contains("PanelScript.NameMenu = \"Меню\"", closed);
        Assert.Contains("PanelScript.INF shown", closed);
        Assert.Contains("PanelScript.INF hidden", Do("click PanelScript.OpenShop"));
        Assert.Contains("PanelScript.NameMenu = \"Компьютеры\"", Do("click PanelScript.OpenShopPc"));
        Assert.Contains("PanelScript.NameMenu = \"Магазин\"", Do("click PanelScript.CloseShopPc"));
        Assert.Contains("PanelScript.ShopMob2 shown", Do("click PanelScript.OpenShopMob2"));
        Assert.Contains("PanelScript.NameMenu = \"Транспорт\"", Do("click PanelScript.OpenShopTransport"));
        Assert.Contains("PanelScript.NameMenu = \"Магазин\"", Do("click PanelScript.CloseShopTransport"));
        string mini = Do("click PanelScript.OpenMiniGame");
        Assert.Contains("PanelScript.MiniGame shown", mini);
        Assert.Contains("PanelScript.NameMenu = \"Мини-игра\"", mini);
    }

    [Fact]
    public void OpeningTheShopDisablesWhatIsOwned()
    {
        // Each saved count n is expected to disable button n - 1 of its row, for example ShopMob 2
        // disables Mobile[1], while later buttons stay enabled. ShopPeople2 and ShopPeople4, each
        // set to 1, disable People[1] and People[3].
        Start("ShopMob", 2, "ShopHome", 5, "ShopPC", 1, "ShopTransport", 3, "ShopPeople2", 1, "ShopPeople4", 1);
        string shop = Do("click PanelScript.OpenShop");
        foreach (string owned in new[] { "Mobile[1]", "Home[4]", "PC[0]", "Transport[2]", "People[1]", "People[3]" })
        {
            Assert.Contains("PanelScript." + owned + " disabled", shop);
        }
        foreach (string free in new[] { "Mobile[2]", "PC[1]", "Transport[3]", "People[0]", "People[2]" })
        {
            Assert.DoesNotContain("PanelScript." + free + " disabled", shop);
        }
    }

    [Fact]
    public void GenresStepAndWrapAtBothEnds()
    {
        Start();
        // Right then left comes back to Викторина, one more step left wraps to Хоррор at the far
        // end, and stepping right from there wraps back to Викторина.
        Assert.Contains("CreatGame.Janr = \"Симулятор\"", Do("click CreatGame.PCR"));
        Assert.Contains("CreatGame.Janr = \"Викторина\"", Do("click CreatGame.LCR"));
        Assert.Contains("CreatGame.Janr = \"Хоррор\"", Do("click CreatGame.LCR"));
        Assert.Contains("CreatGame.Janr = \"Викторина\"", Do("click CreatGame.PCR"));
    }

    [Fact]
    public void MakingAGameCountsDownThenPaysOut()
    {
        // ShopPC 3 selects the second monitor sprite and a price of 2. SHGameBug 100 rules out
        // bugs, so the payout depends only on the rolls RPS and RDS, which the test reads back
        // from the script.
        Start("ShopPC", 3, "GamePopul", 5000, "SHGameBug", 100f, "NewGameO1", 1);
        string pane = Do("click CreatGame.OpenCRPane");
        Assert.Contains("CreatGame.Cena = \"2РУБ\"", pane);
        Assert.Contains("Monitor.sprite = CreatGame.monitor[1]", pane);
        // One step right saves genre 1, and the countdown starts at 8 seconds; 8 seconds of frames
        // later CR is enabled again.
        string started = Do("click CreatGame.PCR", "click CreatGame.OpenGameCreat");
        Assert.Contains("CreatGame.TimeText = \"0 часов 0 минут 8 секунд\"", started);
        Assert.Contains("CreatGame.CR disabled", started);
        Assert.Equal(1, Pref("JanrGame"));
        Assert.Contains("CreatGame.CR enabled", Do("wait 8"));
        string made = Do("click CreatGame.CRGame");
        CreatGame creat = scene.Get<CreatGame>();
        Assert.Contains("CreatGame.Bug = \"Багов нет, спите спокойно\"", made);
        Assert.Contains("CreatGame.Popul = \"" + creat.RPS + "\"", made);
        Assert.Contains("CreatGame.EndGameCreat shown", made);
        Assert.Equal(5000 + creat.RPS, Pref("GamePopul"));
        Assert.Equal(creat.RDS, Pref("GameDowlands"));
        Assert.Equal(creat.RDS * ((5000 + creat.RPS) / 2000), Pref("Money"));
        Assert.Equal(1, Pref("CreatGame"));
        Assert.Contains("CreatGame.EndGameCreat hidden", Do("click CreatGame.CloseEGC"));
        // The next game's countdown is expected to read 16 seconds, twice the first.
        Assert.Contains("16 секунд", Do("click CreatGame.OpenGameCreat"));
        // A bought 100% popularity and downloads bonus doubles a small result (the genre never matches 6).
        Start("GamePopul", 0, "SHGameBug", 100f, "SHGameP", 100, "SHGameD", 100, "JanrGame", 6);
        Do("click CreatGame.CRGame");
        creat = scene.Get<CreatGame>();
        Assert.InRange(creat.RPS, 20, 34);
        Assert.InRange(creat.RDS, 40, 58);
    }

    [Fact]
    public void AGameNeedsAComputerAndClosingKeepsTheCountdown()
    {
        Start();
        // Without a computer the countdown does not start, so GGCreat stays 0.
        Assert.Contains("CreatGame.Error = \"Чтобы создавать игры у вас должен быть компьютер\"", Do("click CreatGame.OpenGameCreat"));
        Assert.Equal(0, Pref("GGCreat"));
        Start("ShopPC", 1);
        Do("click CreatGame.OpenGameCreat");
        // With one computer the countdown starts at 7 seconds (SecGame 7 in the monitor tap test)
        // and reads 5 after waiting 2, with CR still disabled. So closing the window hides the
        // monitor but does not stop the count.
        string closed = Do("click CreatGame.CloseGameCreat", "wait 2");
        Assert.Contains("Monitor hidden", closed);
        Assert.Contains("5 секунд", closed);
        Assert.DoesNotContain("CreatGame.CR enabled", closed);
    }

    [Theory]
    [InlineData(1, null)]
    [InlineData(2, "CreatGame.monitor[0]")]
    [InlineData(5, "CreatGame.monitor[2]")]
    public void MonitorSpriteFollowsTheOwnedComputer(int computers, string sprite)
    {
        // With one computer no sprite is set, so no sprite line ever differs from the baseline.
        // Two and five computers select the first and third sprites, and the game-making test
        // covers three.
        Start("ShopPC", computers);
        string pane = Do("click CreatGame.OpenCRPane");
        if (sprite == null)
        {
            Assert.DoesNotContain("Monitor.sprite", pane);
        }
        else
        {
            Assert.Contains("Monitor.sprite = " + sprite, pane);
        }
    }

    [Fact]
    public void GameResultFollowsTheBugRoll()
    {
        // A chance of -1 never beats the roll and 100 always does, so the first two results are
        // certain. 84.9 is tried up to 40 times until the few-bugs message appears, and that same
        // output must also carry the 1.5 times line.
        Start("SHGameBug", -1f);
        Assert.Contains("уменьшены в 2 раза", Do("click CreatGame.CRGame"));
        Start("SHGameBug", 100f);
        Assert.Contains("Багов нет", Do("click CreatGame.CRGame"));
        Start("SHGameBug", 84.9f);
        string made = "";
        for (int round = 0; round < 40 && !made.Contains("Баги? Их очень мало!"); round++)
        {
            made = Do("click CreatGame.CRGame");
        }
        Assert.Contains("Кол-во скачиваний и популярность увеличены в 1.5 раза", made);
    }

    [Fact]
    public void MonitorTapTakesSecondsOffAndCanEndTheCountdown()
    {
        // With ClickGame 2 each tap takes 3 seconds off: 7 becomes 4, then two more taps reach 0.
        // There the countdown ends, CR is enabled, the monitor hides, and all three time parts are
        // saved as 0.
        Start("ShopPC", 1, "ClickGame", 2);
        Do("click CreatGame.OpenGameCreat");
        Assert.Equal(7, Pref("SecGame"));
        Assert.Contains("popup \"-3\"", Do("tap Monitor"));
        Assert.Equal(4, Pref("SecGame"));
        string ended = Do("tap Monitor", "tap Monitor");
        Assert.Contains("CreatGame.CR enabled", ended);
        Assert.Contains("Monitor hidden", ended);
        Assert.Equal(new[] { 0, 0, 0 }, new[] { "SecGame", "MinGame", "ChasGame" }.Select(Pref));
    }

    [Fact]
    public void EveryTwoHundredthMonitorTapShowsAnInterstitial()
    {
        // GGCreat 1 with 1000 seconds left means a countdown is already running and outlasts the
        // 200 taps, so only the ad count is under test.
        Start("ShopPC", 1, "GGCreat", 1, "SecGame", 1000);
        Do("click CreatGame.OpenGameCreat");
        Assert.DoesNotContain("interstitial", Do(Enumerable.Repeat("tap Monitor", 199).ToArray()));
        Assert.Contains("interstitial shown: YOUR_CLICK_DEV_INTERSTITIAL_AD_UNIT_ID", Do("tap Monitor"));
    }

    [Fact]
    public void SpeedUpSpendsAChipToEndTheCountdown()
    {
        // The single chip ends the countdown at once. A second countdown with no chips left is
        // refused, and GGCreat stays 1 because that countdown keeps running.
        Start("ShopPC", 1, "Chip", 1);
        Do("click CreatGame.OpenGameCreat");
        string opened = Do("click CreatGame.OpenSpeed");
        Assert.Contains("CreatGame.Speed shown", opened);
        Assert.Contains("Monitor hidden", opened);
        string boosted = Do("click CreatGame.SpeedBoost");
        Assert.Contains("MXO.Chip = \"0\"", boosted);
        Assert.Contains("CreatGame.TimeText = \"0 часов 0 минут 0 секунд\"", boosted);
        Assert.Contains("CreatGame.CR enabled", boosted);
        Assert.Contains("CreatGame.Speed hidden", Do("click CreatGame.CloseSpeed"));
        Do("click CreatGame.OpenGameCreat");
        Assert.Contains("CreatGame.Error = \"Вам не хватает чипов для ускорения\"", Do("click CreatGame.SpeedBoost"));
        Assert.Equal(1, Pref("GGCreat"));
    }

    [Fact]
    public void MiniGameWinPaysTwiceTheStake()
    {
        // With 300 money only the lowest stake is offered. P1 takes 250 of it (300 to 50), a win
        // pays 500 back for 550 in all, and the test expects 375 XP.
        Start("XPMax", 100000, "Money", 300);
        string offered = Do("click MiniGame.PlayMiniGame");
        Assert.Contains("MiniGame.p1 shown", offered);
        Assert.DoesNotContain("MiniGame.p2 shown", offered);
        Assert.Contains("MiniGame.Play disabled", offered);
        Assert.Contains("MiniGame.v1 shown", Do("click MiniGame.P1"));
        Assert.Equal(50, Pref("Money"));
        // rand is the winning door read from the script, so this click always wins.
        string won = Do("click MiniGame.V" + scene.Get<MiniGame>().rand);
        Assert.Contains("MiniGame.Win = \"Вы выиграли! На ваш баланс начислено 500 рублей!\"", won);
        Assert.Contains("MiniGame.Play enabled", won);
        Assert.Equal(550, Pref("Money"));
        Assert.Equal(375, Pref("XPMin"));
        Assert.Contains("MiniGame.InfoPanel shown", Do("click MiniGame.OpenInfoPanel"));
        Assert.Contains("MiniGame.InfoPanel hidden", Do("click MiniGame.CloseInfoPanel"));
    }

    [Fact]
    public void MiniGameStakesFollowTheBalanceAndALossGivesLessXP()
    {
        // 249 is one short of the lowest stake, so no stake is offered and Play stays enabled.
        Start("XPMax", 100000, "Money", 249);
        string poor = Do("click MiniGame.PlayMiniGame");
        Assert.Contains("MiniGame.Stavka = \"Недостаточно денег\"", poor);
        Assert.DoesNotContain("MiniGame.Play disabled", poor);
        Start("Money", 10000);
        Assert.Contains("MiniGame.p3 shown", Do("click MiniGame.PlayMiniGame"));
        Do("click MiniGame.P3");
        // For rand from 1 to 3, rand % 3 + 1 is always another door (3 gives 1, 1 gives 2, 2 gives
        // 3), so this click always loses. The whole 10000 stake is gone and XPMin is expected at
        // 2500.
        Assert.Contains("Вы проиграли", Do("click MiniGame.V" + (scene.Get<MiniGame>().rand % 3 + 1)));
        Assert.Equal(0, Pref("Money"));
        Assert.Equal(2500, Pref("XPMin"));
        // XPMax 100000 carries over from the first save. 2500 money allows the second stake, and a
        // win doubles it to 5000.
        Start("Money", 2500);
        Do("click MiniGame.PlayMiniGame", "click MiniGame.P2");
        Do("click MiniGame.V" + scene.Get<MiniGame>().rand);
        Assert.Equal(5000, Pref("Money"));
        Assert.Equal(6250, Pref("XPMin"));
    }

    [Fact]
    public void StatsPanelShowsClickBonusesAndChances()
    {
        // The chances are floats and are saved with SetFloat, while the click bonuses and the
        // SHGameP and SHGameD whole numbers go through SetInt, following how Start sorts its
        // pairs.
        Start("ClickMoney", 2, "ClickXP", 1, "SHMoney", 3f, "SHXP", 4f, "SHGameBug", 42f, "SHGameP", 5, "SHGameD", 6);
        string shown = Do("click InfoPanel.OpenInf");
        foreach (string text in new[] { "Бонус денег за клик: 2", "Бонус опыта за клик: 1", "Шанс уд. денег: 3%",
            "Шанс уд. опыта: 4%", "Шанс игры без багов: 42%", "Доп. популярность: 5%", "Доп. скачивания: 6%", "InfoPanel.Infopanel shown" })
        {
            Assert.Contains(text, shown);
        }
        Assert.Contains("InfoPanel.Infopanel hidden", Do("click InfoPanel.CloseInf"));
    }

    [Fact]
    public void NoticeStaysUntilClosedAndLinksOpen()
    {
        // The notice shows on the first start. Once closed, it stays closed after a restart.
        Assert.Contains("InfoPanel.newgame shown", Start());
        Assert.Contains("InfoPanel.newgame hidden", Do("click InfoPanel.CloseNewGame"));
        Assert.DoesNotContain("InfoPanel.newgame shown", Start());
        string links = Do("click InfoPanel.NewGame", "click MXO.VK", "click MXO.PRO");
        Assert.Contains("open URL https://vk.com/examplestudio", links);
        // Each of the three clicks opens exactly one https link.
        Assert.Equal(3, links.Split('\n').Count(line => line.StartsWith("open URL https://")));
    }

    [Fact]
    public void ScreenAdsShowOnceLoaded()
    {
        Start();
        // Screen ads show on the click itself, each with its own ad unit, and the 16 frames after
        // that show no more.
        Assert.Contains("interstitial shown: ca-app-pub-0000000000000000/0000000001", Do("click Reklama.ShopR"));
        Assert.Contains("interstitial shown: ca-app-pub-0000000000000000/0000000002", Do("click Reklama.SkillsR"));
        Assert.DoesNotContain("interstitial", Do("wait 1"));
    }
}
