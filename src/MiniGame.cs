/*
 * Runs a guess-the-number betting round on balances stored in ObscuredPrefs. PlayMiniGame draws
 * the hidden number into rand, shows one to three of p1–p3 according to the stored Money, and
 * locks the Info, Play and Close buttons. P1, P2 or P3 then takes the stake, records its tier in
 * vubor and reveals v1–v3. V1, V2 or V3 compares its own number with rand, pays out or records the
 * loss, adds XPMin and unlocks the buttons. The calls must come in that order, because rand and
 * vubor are the only state carried from one call to the next.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class MiniGame : MonoBehaviour
{
    /// <summary>
    /// Gets the prompt or the not-enough-money message in PlayMiniGame, and is emptied as soon as
    /// P1, P2 or P3 takes a stake.
    /// </summary>
    public Text Stavka;
    /// <summary>
    /// Holds the question while v1–v3 are showing, and is emptied when V1, V2 or V3 settles the
    /// round.
    /// </summary>
    public Text Bot;
    /// <summary>
    /// Cleared at the start of every round, then set to the win or loss message by V1–V3.
    /// </summary>
    public Text Win;
    public GameObject InfoPanel;
    /// <summary>
    /// PlayMiniGame shows these cumulatively by balance tier, and each of P1–P3 hides all three
    /// again.
    /// </summary>
    public GameObject p1;
    public GameObject p2;
    public GameObject p3;
    /// <summary>
    /// Shown by P1–P3 and hidden by every branch of V1–V3, whatever the outcome.
    /// </summary>
    public GameObject v1;
    public GameObject v2;
    public GameObject v3;
    /// <summary>
    /// These three stay disabled from the moment stakes are offered until V1, V2 or V3 settles the
    /// guess; with Money under 250, PlayMiniGame leaves them as they were.
    /// </summary>
    public Button Info;
    public Button Close;
    public Button Play;

    /// <summary>
    /// Hidden number for the round, set only in PlayMiniGame; Random.Range with int bounds excludes
    /// the upper one, so the value is 1, 2 or 3 with equal chance.
    /// </summary>
    public int rand;
    /// <summary>
    /// Stake tier 1, 2 or 3, set by P1–P3 and used by V1–V3 to pick payout and XP; it is not reset
    /// after a round, so it keeps the last tier.
    /// </summary>
    public int vubor;

    public void PlayMiniGame()
    {
        Win.text = string.Empty;
        rand = 0;
        // Drawn before the stake is chosen, so the number is fixed for whichever guess follows.
        rand = Random.Range(1, 4);
        // Tiers are tested upward: with Money 3000 the first two tests fail and the third passes,
        // so p1 and p2 appear, the stakes that P1 and P2 deduct; p3 appears only at 10000 or more,
        // matching what P3 deducts.
        if (ObscuredPrefs.GetInt("Money") < 250)
        {
            // Below the smallest stake nothing is offered and the buttons are not locked, so the
            // round ends here even though rand was redrawn.
            Stavka.text = "Недостаточно денег";
        }
        else if (ObscuredPrefs.GetInt("Money") < 2500)
        {
            Stavka.text = "Выберите ставку";
            p1.SetActive(true);
            Info.interactable = false;
            Play.interactable = false;
            Close.interactable = false;
        }
        else if (ObscuredPrefs.GetInt("Money") < 10000)
        {
            Stavka.text = "Выберите ставку";
            p1.SetActive(true);
            p2.SetActive(true);
            Info.interactable = false;
            Play.interactable = false;
            Close.interactable = false;
        }
        else
        {
            Stavka.text = "Выберите ставку";
            p1.SetActive(true);
            p2.SetActive(true);
            p3.SetActive(true);
            Info.interactable = false;
            Play.interactable = false;
            Close.interactable = false;
        }
        
    }

    /// <summary>
    /// Precondition: Money is at least 250, which PlayMiniGame checks before showing p1. The stake
    /// is taken now, so a later win pays the full 500 back for a net gain of 250.
    /// </summary>
    public void P1()
    {
        ObscuredPrefs.SetInt("Money", ObscuredPrefs.GetInt("Money") - 250);
        Bot.text = "Наш бот загадал число от 1 до 3, что это за число?";
        // Tier 1 selects the 500 payout and the 375 (win) or 62 (loss) XPMin amounts in V1–V3.
        vubor = 1;
        v1.SetActive(true);
        v2.SetActive(true);
        v3.SetActive(true);
        // Hiding all three ends the stake choice; calling SetActive(false) on objects that were
        // never shown has no effect.
        p1.SetActive(false);
        p2.SetActive(false);
        p3.SetActive(false);
        Stavka.text = string.Empty;
    }
    /// <summary>
    /// Same steps as P1 with a 2500 stake and tier 2; PlayMiniGame shows p2 only when Money is at
    /// least 2500.
    /// </summary>
    public void P2()
    {
        ObscuredPrefs.SetInt("Money", ObscuredPrefs.GetInt("Money") - 2500);
        Bot.text = "Наш бот загадал число от 1 до 3, что это за число?";
        vubor = 2;
        v1.SetActive(true);
        v2.SetActive(true);
        v3.SetActive(true);
        p1.SetActive(false);
        p2.SetActive(false);
        p3.SetActive(false);
        Stavka.text = string.Empty;
    }
    /// <summary>
    /// Same steps as P1 with a 10000 stake and tier 3, offered only when Money is at least 10000.
    /// </summary>
    public void P3()
    {
        ObscuredPrefs.SetInt("Money", ObscuredPrefs.GetInt("Money") - 10000);
        Bot.text = "Наш бот загадал число от 1 до 3, что это за число?";
        vubor = 3;
        v1.SetActive(true);
        v2.SetActive(true);
        v3.SetActive(true);
        p1.SetActive(false);
        p2.SetActive(false);
        p3.SetActive(false);
        Stavka.text = string.Empty;
    }

    /// <summary>
    /// A guess of 1 wins only when rand is 1. The payout is twice the stake and XPMin grows by 1.5
    /// times the stake. Worked example for tier 2: Money 3000 falls to 500 after P2, then rises to
    /// 5500 on a win, with XPMin +3750.
    /// </summary>
    public void V1()
    {
        if(rand == 1 && vubor == 1)
        {
            ObscuredPrefs.SetInt("Money", ObscuredPrefs.GetInt("Money") + 500);
            ObscuredPrefs.SetInt("XPMin", ObscuredPrefs.GetInt("XPMin") + 375);
            Win.text = "Вы выиграли! На ваш баланс начислено 500 рублей!";
            // Every branch of V1, V2 and V3 re-enables these, so each round ends with the buttons
            // unlocked.
            Info.interactable = true;
            Play.interactable = true;
            Close.interactable = true;
            v1.SetActive(false);
            v2.SetActive(false);
            v3.SetActive(false);
            Bot.text = string.Empty;
        }
        else if(rand == 1 && vubor == 2)
        {
            ObscuredPrefs.SetInt("Money", ObscuredPrefs.GetInt("Money") + 5000);
            ObscuredPrefs.SetInt("XPMin", ObscuredPrefs.GetInt("XPMin") + 3750);
            Win.text = "Вы выиграли! На ваш баланс начислено 5000 рублей!";
            Info.interactable = true;
            Play.interactable = true;
            Close.interactable = true;
            v1.SetActive(false);
            v2.SetActive(false);
            v3.SetActive(false);
            Bot.text = string.Empty;
        }
        else if(rand == 1 && vubor == 3)
        {
            ObscuredPrefs.SetInt("Money", ObscuredPrefs.GetInt("Money") + 20000);
            ObscuredPrefs.SetInt("XPMin", ObscuredPrefs.GetInt("XPMin") + 15000);
            Win.text = "Вы выиграли! На ваш баланс начислено 20000 рублей!";
            Info.interactable = true;
            Play.interactable = true;
            Close.interactable = true;
            v1.SetActive(false);
            v2.SetActive(false);
            v3.SetActive(false);
            Bot.text = string.Empty;
        }
        else
        {
            // Covers any mismatch, and also a vubor outside 1–3, which then adds no XPMin. Nothing
            // is deducted here because the stake was already taken in P1–P3.
            Win.text = "Вы проиграли! Сожалею, сегодня не ваш день";
            Info.interactable = true;
            Play.interactable = true;
            Close.interactable = true;
            v1.SetActive(false);
            v2.SetActive(false);
            v3.SetActive(false);
            Bot.text = string.Empty;
            if(vubor == 1)
            {
                // A loss still adds a quarter of the stake as XPMin; for 250 that is 62.5, written
                // as 62.
                ObscuredPrefs.SetInt("XPMin", ObscuredPrefs.GetInt("XPMin") + 62);
            }
            if(vubor == 2)
            {
                ObscuredPrefs.SetInt("XPMin", ObscuredPrefs.GetInt("XPMin") + 625);
            }
            if(vubor == 3)
            {
                ObscuredPrefs.SetInt("XPMin", ObscuredPrefs.GetInt("XPMin") + 2500);
            }
        }
    }

    /// <summary>
    /// Identical to V1 except that it wins only when rand is 2, so any change to payouts or XP must
    /// be made in all three methods.
    /// </summary>
    public void V2()
    {
        if(rand == 2 && vubor == 1)
        {
            ObscuredPrefs.SetInt("Money", ObscuredPrefs.GetInt("Money") + 500);
            ObscuredPrefs.SetInt("XPMin", ObscuredPrefs.GetInt("XPMin") + 375);
            Win.text = "Вы выиграли! На ваш баланс начислено 500 рублей!";
            Info.interactable = true;
            Play.interactable = true;
            Close.interactable = true;
            v1.SetActive(false);
            v2.SetActive(false);
            v3.SetActive(false);
            Bot.text = string.Empty;
        }
        else if(rand == 2 && vubor == 2)
        {
            ObscuredPrefs.SetInt("Money", ObscuredPrefs.GetInt("Money") + 5000);
            ObscuredPrefs.SetInt("XPMin", ObscuredPrefs.GetInt("XPMin") + 3750);
            Win.text = "Вы выиграли! На ваш баланс начислено 5000 рублей!";
            Info.interactable = true;
            Play.interactable = true;
            Close.interactable = true;
            v1.SetActive(false);
            v2.SetActive(false);
            v3.SetActive(false);
            Bot.text = string.Empty;
        }
        else if(rand == 2 && vubor == 3)
        {
            ObscuredPrefs.SetInt("Money", ObscuredPrefs.GetInt("Money") + 20000);
            ObscuredPrefs.SetInt("XPMin", ObscuredPrefs.GetInt("XPMin") + 15000);
            Win.text = "Вы выиграли! На ваш баланс начислено 20000 рублей!";
            Info.interactable = true;
            Play.interactable = true;
            Close.interactable = true;
            v1.SetActive(false);
            v2.SetActive(false);
            v3.SetActive(false);
            Bot.text = string.Empty;
        }
        else
        {
            Win.text = "Вы проиграли! Сожалею, сегодня не ваш день";
            Info.interactable = true;
            Play.interactable = true;
            Close.interactable = true;
            v1.SetActive(false);
            v2.SetActive(false);
            v3.SetActive(false);
            Bot.text = string.Empty;
            if(vubor == 1)
            {
                ObscuredPrefs.SetInt("XPMin", ObscuredPrefs.GetInt("XPMin") + 62);
            }
            if(vubor == 2)
            {
                ObscuredPrefs.SetInt("XPMin", ObscuredPrefs.GetInt("XPMin") + 625);
            }
            if(vubor == 3)
            {
                ObscuredPrefs.SetInt("XPMin", ObscuredPrefs.GetInt("XPMin") + 2500);
            }
        }
    }

    /// <summary>
    /// Wins only when rand is 3; otherwise it uses the same amounts and cleanup as V1 and V2.
    /// </summary>
    public void V3()
    {
        if(rand == 3 && vubor == 1)
        {
            ObscuredPrefs.SetInt("Money", ObscuredPrefs.GetInt("Money") + 500);
            ObscuredPrefs.SetInt("XPMin", ObscuredPrefs.GetInt("XPMin") + 375);
            Win.text = "Вы выиграли! На ваш баланс начислено 500 рублей!";
            Info.interactable = true;
            Play.interactable = true;
            Close.interactable = true;
            v1.SetActive(false);
            v2.SetActive(false);
            v3.SetActive(false);
            Bot.text = string.Empty;
        }
        else if(rand == 3 && vubor == 2)
        {
            ObscuredPrefs.SetInt("Money", ObscuredPrefs.GetInt("Money") + 5000);
            ObscuredPrefs.SetInt("XPMin", ObscuredPrefs.GetInt("XPMin") + 3750);
            Win.text = "Вы выиграли! На ваш баланс начислено 5000 рублей!";
            Info.interactable = true;
            Play.interactable = true;
            Close.interactable = true;
            v1.SetActive(false);
            v2.SetActive(false);
            v3.SetActive(false);
            Bot.text = string.Empty;
        }
        else if(rand == 3 && vubor == 3)
        {
            ObscuredPrefs.SetInt("Money", ObscuredPrefs.GetInt("Money") + 20000);
            ObscuredPrefs.SetInt("XPMin", ObscuredPrefs.GetInt("XPMin") + 15000);
            Win.text = "Вы выиграли! На ваш баланс начислено 20000 рублей!";
            Info.interactable = true;
            Play.interactable = true;
            Close.interactable = true;
            v1.SetActive(false);
            v2.SetActive(false);
            v3.SetActive(false);
            Bot.text = string.Empty;
        }
        else
        {
            Win.text = "Вы проиграли! Сожалею, сегодня не ваш день";
            Info.interactable = true;
            Play.interactable = true;
            Close.interactable = true;
            v1.SetActive(false);
            v2.SetActive(false);
            v3.SetActive(false);
            Bot.text = string.Empty;
            if(vubor == 1)
            {
                ObscuredPrefs.SetInt("XPMin", ObscuredPrefs.GetInt("XPMin") + 62);
            }
            if(vubor == 2)
            {
                ObscuredPrefs.SetInt("XPMin", ObscuredPrefs.GetInt("XPMin") + 625);
            }
            if(vubor == 3)
            {
                ObscuredPrefs.SetInt("XPMin", ObscuredPrefs.GetInt("XPMin") + 2500);
            }
        }
    }

    /// <summary>
    /// Only toggles InfoPanel and leaves rand, vubor and the buttons untouched.
    /// </summary>
    public void OpenInfoPanel()
    {
        InfoPanel.SetActive(true);
    }

    public void CloseInfoPanel()
    {
        InfoPanel.SetActive(false);
    }
}
