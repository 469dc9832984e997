/*
 * Fills an info panel with the player's click bonuses and game-creation percentages, all read from
 * ObscuredPrefs. On first launch it also shows a notice that stays until CloseNewGame saves the
 * NewGame123 flag.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
public class InfoPanel : MonoBehaviour
{
    public Text BonusMoney;
    public Text BonusXP;
    public Text MnojMoney;
    public Text MnojXP;
    public Text Bug;
    public Text Popul;
    public Text Dowlands;

    public GameObject newgame;

    public GameObject Infopanel;
    /// <summary>
    /// Values are read once, when the panel opens, and are not refreshed while it stays open.
    /// </summary>
    public void OpenInf()
    {
        Infopanel.SetActive(true);
        BonusMoney.text = "Бонус денег за клик: " + ObscuredPrefs.GetInt("ClickMoney");
        BonusXP.text = "Бонус опыта за клик: " + ObscuredPrefs.GetInt("ClickXP");
        MnojMoney.text = "Шанс уд. денег: " + ObscuredPrefs.GetFloat("SHMoney") + "%";
        MnojXP.text = "Шанс уд. опыта: " + ObscuredPrefs.GetFloat("SHXP") + "%";
        Bug.text = "Шанс игры без багов: " + ObscuredPrefs.GetFloat("SHGameBug") + "%";
        Popul.text = "Доп. популярность: " + ObscuredPrefs.GetInt("SHGameP") + "%";
        Dowlands.text = "Доп. скачивания: " + ObscuredPrefs.GetInt("SHGameD") + "%";
    }

    public void CloseInf()
    {
        Infopanel.SetActive(false);
    }
    private void Start()
    {
        // A key that was never set reads as 0, so the notice appears until CloseNewGame stores 1.
        if (ObscuredPrefs.GetInt("NewGame123") == 0)
        {
            newgame.SetActive(true);
        }
    }
    public void CloseNewGame()
    {
        ObscuredPrefs.SetInt("NewGame123", 1);
        newgame.SetActive(false);
    }
    public void NewGame()
    {
        // Hands a store page address to the platform's URL handler.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.TORDAZA.SimulatorZadrota2");
    }
}
