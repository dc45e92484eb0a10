/*
 * Runs the shop screen: the crystal balance, skin purchases and choices, buying the star and
 * triangle shapes, and a prize wheel spun after an ad. Owned and chosen skins live in two digit
 * strings in SPlayerPrefs, Save and SaveScin, where character i matches Button_buy[i] and
 * Button_select[i]. Load reads these strings, or builds defaults, and sets the buttons; the
 * purchase handlers then rewrite them. The balance is held in money, shown and checked as money
 * minus RebonsPlay.key, and saved back after each change.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
    public Sprite on;
    public Sprite off;

    public AudioClip Fortuna;
    public AudioClip Buy;
    public AudioClip Block;
    public AudioClip tap;

    public Text Money;
    public Text promoText;
    public Text ButtonPerxod;
    public Text titleUpgradeStar;
    public Text titleUpgradeTri;

    public GameObject star_buy;
    public GameObject star_open;

    public GameObject tre_buy;
    public GameObject tre_open;

    public GameObject Pack_kub2;
    public GameObject Pack_circle2;
    public GameObject Pack_star2;
    public GameObject Pack_tri2;

    public GameObject Pack_kub3;
    public GameObject Pack_circle3;
    public GameObject Pack_star3;
    public GameObject Pack_tri3;

    public GameObject Squirel;
    public GameObject promo;
    public GameObject upgradeStar;
    public GameObject upgradeTri;


    public GameObject[] poligon;
    public GameObject[] Button_buy;
    public GameObject[] Button_select;
    public GameObject[] batony;

    int money;
    int select;
    int pack;
    /// <summary>
    /// angle and prize are set by Rotate and used by FixedUpdate when the wheel stops.
    /// </summary>
    int angle;
    int random;
    int count;
    int prize;
    /// <summary>
    /// Index of the skin group, ten SaveScin characters wide, that Scin clears; set through Pack.
    /// </summary>
    int numberScin;
    /// <summary>
    /// Number of '1' characters in Save after the last successful purchase, checked against the
    /// achievement thresholds.
    /// </summary>
    int countA;
    int priceStar;
    int priceTri;

    /// <summary>
    /// Result of the last Text_BuyScin call, read by Button_BayScin and Buttin_Select, so the price
    /// handler has to run first.
    /// </summary>
    bool buy;
    /// <summary>
    /// True while the wheel spins; count tallies the FixedUpdate steps since it started.
    /// </summary>
    bool rotat;
    /// <summary>
    /// Set when the open tab is clicked again and every tab is collapsed; the next click on the
    /// same tab reopens it.
    /// </summary>
    bool buton;

    string Save;
    string SaveScin;



    public Transform Fortune;

    GameObject OnButton;

    void Start()
    {
        money = SPlayerPrefs.GetInt("Money");
        Money.text = (money - RebonsPlay.key) + string.Empty;  
        // A non-zero Squirrel flag means the install reward was already paid, so the offer is
        // hidden.
        if (SPlayerPrefs.GetInt("Squirrel") != 0)
        {
            Squirel.SetActive(false);
        }
        Load();
    }

    /// <summary>
    /// Turns the wheel 9 degrees per fixed step. After at least 50 steps (450 degrees) it stops on
    /// the first step whose z angle is within 5 degrees of angle, then credits prize once and
    /// saves. Example: a target of 216 stops on a step landing between 211 and 221.
    /// </summary>
    void FixedUpdate()
    {
        if (rotat)
        {
            Fortune.Rotate(0, 0, 9);
            count++;
        }
        else
        {
            count = 0;
        }

        if (count >= 50)
        {
            if (angle - 5 <= Fortune.eulerAngles.z && angle + 5 >= Fortune.eulerAngles.z)
            {
                rotat = false;
                money += prize;
                Money.text = (money - RebonsPlay.key) + string.Empty;  
                SPlayerPrefs.SetInt("Money", money);
            }
        }
    }

    /// <summary>
    /// Turns the clicked select button on. Among the buttons whose index divided by ten (integer
    /// division) equals numberScin, it turns every other one off, then rebuilds SaveScin and saves
    /// it. Example: with numberScin 1, a click on index 13 sets character 13 to '1' and characters
    /// 10 to 19 except 13 to '0'. Button_select needs at least as many entries as SaveScin has
    /// characters.
    /// </summary>
    public void Scin(GameObject baton)
    {
        char[] s = (SaveScin.ToCharArray());
        SaveScin = null;
        for (int i = 0; i < s.Length; i++)
        {
            if (Button_select[i] == baton)
            {
                Button_select[i].GetComponent<Image>().sprite = on;
                s[i] = '1';
            }
            else
            {
                if (Mathf.RoundToInt(i / 10) == numberScin)
                {
                    Button_select[i].GetComponent<Image>().sprite = off;
                    s[i] = '0';
                }

            }
            SaveScin += s[i];
        }
        SPlayerPrefs.SetString("SaveScin", SaveScin);
    }

    /// <summary>
    /// Must be called before Scin so that the right group is cleared.
    /// </summary>
    public void Pack(int packs)
    {
        numberScin = packs;
    }


    /// <summary>
    /// Tabs over batony and poligon, which share indexes. Clicking a new tab shows its poligon at
    /// full opacity and dims and hides the rest; clicking the open tab hides them all, and a
    /// further click shows it again.
    /// </summary>
    public void ButtonVkladkaScin(GameObject baton)
    {
        if (OnButton == baton)
        {
            if (!buton)
            {
                buton = true;

                for (int i = 0; i < batony.Length; i++)
                {
                    batony[i].GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
                    poligon[i].SetActive(false);
                }
            }
            else
            {
                buton = false;
                for (int i = 0; i < batony.Length; i++)
                {
                    if (batony[i] == baton)
                    {
                        batony[i].GetComponent<Image>().color = new Color(1, 1, 1, 1);
                        poligon[i].SetActive(true);
                    }
                    else
                    {
                        batony[i].GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
                        poligon[i].SetActive(false);
                    }
                }
            }
        }
        else
        {
            buton = false;
            OnButton = baton;
            for (int i = 0; i < batony.Length; i++)
            {
                if (batony[i] == baton)
                {
                    batony[i].GetComponent<Image>().color = new Color(1, 1, 1, 1);
                    poligon[i].SetActive(true);
                }
                else
                {
                    batony[i].GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
                    poligon[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Parses the price label as an integer; if the shown balance covers it, it deducts, saves and
    /// logs the purchase. A label that is not a plain integer makes int.Parse throw.
    /// </summary>
    public void Text_BuyScin(Text price)
    {
        int Price = int.Parse(price.text);

        if ((money - RebonsPlay.key) >= Price)
        {
            money -= Price;
            buy = true;
            Money.text = (money - RebonsPlay.key) + string.Empty;  
            SPlayerPrefs.SetInt("Money", money);
            RebonsPlay.instance.LogEvent("Buy", "Scin", "Price: " + Price , money - RebonsPlay.key);

        }
        else
        {
            buy = false;
        }
    }

    /// <summary>
    /// Completes the purchase started by Text_BuyScin. It sets the clicked button's Save character
    /// to '1', hides that buy button and recounts the owned skins; without funds it calls NoMoney.
    /// Achievements 6, 10 and 13 fire when countA is exactly 5, 54 or 108.
    /// </summary>
    public void Button_BayScin(GameObject button)
    {

        if (buy)
        {
            AudioManager.instance.EfectSound(Buy);
            countA = 0;
            char[] s = (Save.ToCharArray());
            Save = null;
            for (int i = 0; i < s.Length; i++)
            {
                if (Button_buy[i] == button)
                {
                    s[i] = '1';
                }
                Save += s[i];
                // Reads back the character just appended, so countA ends as the number of '1'
                // characters in Save.
                countA += int.Parse(Save.Substring(i, 1));
            }
            SPlayerPrefs.SetString("Save", Save);
            button.SetActive(false);
        }
        else
        {
            NoMoney();
        }

        if (countA == 5)
        {
            RebonsPlay.instance.Achievement(6);
        }
        else if (countA == 54)
        {
            RebonsPlay.instance.Achievement(10);
        }
        else if (countA == 108)
        {
            RebonsPlay.instance.Achievement(13);
        }

    }

    /// <summary>
    /// Reveals the select button of a skin bought by the same click.
    /// </summary>
    public void Buttin_Select(GameObject button)
    {
        if (buy)
        {
            button.SetActive(true);
        }
    }

    /// <summary>
    /// Sets the unlock prices and localized titles, and shows the pack 2 or pack 3 skin buttons if
    /// either the normal or the Easy key of that pack is 1. It then restores the skin strings and
    /// button states.
    /// </summary>
    public void Load()
    {
        priceStar = 750;
        priceTri = 1500;
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Ukrainian:
                titleUpgradeStar.text = "Розблокувати";
                titleUpgradeTri.text = "Розблокувати";
                break;
            case SystemLanguage.Belarusian:
            case SystemLanguage.Russian:
                titleUpgradeStar.text = "Розблокировать";
                titleUpgradeTri.text = "Розблокировать";
                break;
            default:
                titleUpgradeStar.text = "Unlock";
                titleUpgradeTri.text = "Unlock";
                break;

        }
        if (SPlayerPrefs.GetInt("Pack2") == 1 || SPlayerPrefs.GetInt("Pack2Easy") == 1)
        {
            Pack_kub2.SetActive(true);
            Pack_circle2.SetActive(true);
            Pack_star2.SetActive(true);
            Pack_tri2.SetActive(true);
        }
        else
        {
            Pack_kub2.SetActive(false);
            Pack_circle2.SetActive(false);
            Pack_star2.SetActive(false);
            Pack_tri2.SetActive(false);
        }

        if (SPlayerPrefs.GetInt("Pack3") == 1 || SPlayerPrefs.GetInt("Pack3Easy") == 1)
        {
            Pack_kub3.SetActive(true);
            Pack_circle3.SetActive(true);
            Pack_star3.SetActive(true);
            Pack_tri3.SetActive(true);
        }
        else
        {
            Pack_kub3.SetActive(false);
            Pack_circle3.SetActive(false);
            Pack_star3.SetActive(false);
            Pack_tri3.SetActive(false);
        }

        // A new Save has one '0' for each buy button.
        if (SPlayerPrefs.GetString("Save") == string.Empty)
        {
            for (int i = 0; i < Button_buy.Length; i++)
            {
                Save += "0";
            }
        }
        else
        {
            Save = SPlayerPrefs.GetString("Save");
        }
        // The default puts a '1' at every index that is a multiple of ten, so the first skin of
        // each group starts chosen.
        if (SPlayerPrefs.GetString("SaveScin") == string.Empty)
        {
            SaveScin = "100000000010000000001000000000100000000010000000001000000000100000000010000000001000000000100000000010000000001000000000";
            SPlayerPrefs.SetString("SaveScin", SaveScin);

        }
        else
        {
            SaveScin = SPlayerPrefs.GetString("SaveScin");
        }

        // Bought skins swap their buy button for a select button; unbought ones keep the active
        // state they already have.
        for (int i = 0; i < Save.Length; i++)
        {
            int r = int.Parse(Save.Substring(i, 1));
            if (r == 1)
            {
                Button_select[i].SetActive(true);
                Button_buy[i].SetActive(false);
            }
        }

        for (int i = 0; i < SaveScin.Length; i++)
        {
            int r = int.Parse(SaveScin.Substring(i, 1));
            if (r == 1)
            {
                Button_select[i].GetComponent<Image>().sprite = on;
            }
            else
            {
                Button_select[i].GetComponent<Image>().sprite = off;
            }
        }
        RefreshStarTri();
    }

    /// <summary>
    /// For each shape whose Open_ flag is 1, shows its open view and upgrade panel; otherwise shows
    /// its buy button.
    /// </summary>
    void RefreshStarTri()
    {
        if (SPlayerPrefs.GetInt("Open_star") == 1)
        {
            star_open.SetActive(true);
            star_buy.SetActive(false);
            upgradeStar.SetActive(true);
        }
        else
        {

            star_open.SetActive(false);
            star_buy.SetActive(true);
            upgradeStar.SetActive(false);
        }
        if (SPlayerPrefs.GetInt("Open_treeangle") == 1)
        {
            tre_open.SetActive(true);
            tre_buy.SetActive(false);
            upgradeTri.SetActive(true);
        }
        else
        {
            tre_open.SetActive(false);
            tre_buy.SetActive(true);
            upgradeTri.SetActive(false);
        }
    }

    /// <summary>
    /// Charges priceStar if the shown balance covers it, grants achievement 4 and sets Open_star,
    /// which SelectPlayer reads to unlock the star. The view is refreshed whether or not the
    /// purchase went through.
    /// </summary>
    public void BuyStar()
    {
        if (money - RebonsPlay.key >= priceStar)
        {
            AudioManager.instance.EfectSound(Buy);
            money -= priceStar;
            RebonsPlay.instance.Achievement(4);
            Money.text = (money - RebonsPlay.key) + string.Empty;  
            SPlayerPrefs.SetInt("Money", money);
            SPlayerPrefs.SetInt("Open_star", 1);
            RebonsPlay.instance.LogEvent("Buy", "Star", "Poligon", money - RebonsPlay.key);

        }
        else
        {
            NoMoney();
        }
        RefreshStarTri();
    }

    /// <summary>
    /// Same as BuyStar for the triangle, using priceTri, achievement 5 and Open_treeangle.
    /// </summary>
    public void BuyTri()
    {
        if (money - RebonsPlay.key >= priceTri)
        {
            AudioManager.instance.EfectSound(Buy);
            money -= priceTri;
            RebonsPlay.instance.Achievement(5);
            Money.text = (money - RebonsPlay.key) + string.Empty;  
            SPlayerPrefs.SetInt("Money", money);
            SPlayerPrefs.SetInt("Open_treeangle", 1);
            RebonsPlay.instance.LogEvent("Buy", "Triangle", "Poligon", money - RebonsPlay.key);
        }
        else
        {
            NoMoney();
        }
        RefreshStarTri();
    }

    /// <summary>
    /// Needs an internet connection and a loaded ad. It shows the ad, starts the spin and draws
    /// random from 0 to 999 to pick the prize and its stopping angle. Prize 1 covers 100 values
    /// (10%), 2 covers 200 (20%), each prize from 5 to 250 covers 100 (10%), 500 covers 90 (9%) and
    /// 1000 covers 10 (1%).
    /// </summary>
    public void Rotate()
    {
        if (RebonsPlay.instance.isConnectInternet())
        {
            if (RebonsPlay.instance.isLoadAd())
            {
                RebonsPlay.instance.AdsFortune();
                AudioManager.instance.EfectSound(Fortuna);
                rotat = true;
                random = Random.Range(0, 1000);
                // Achievement 12 goes only with the 1000 prize (random 990 to 999); every other
                // draw grants 11.
                if (random < 990)
                {
                    RebonsPlay.instance.Achievement(11);
                }
                else
                {
                    RebonsPlay.instance.Achievement(12);
                }

                if (random >= 0 && random < 100)
                {
                    angle = 0;
                    prize = 1;
                }
                else if (random >= 100 && random < 300)
                {
                    angle = 216;
                    prize = 2;
                }
                else if (random >= 300 && random < 400)
                {
                    angle = 72;
                    prize = 5;
                }
                else if (random >= 400 && random < 500)
                {
                    angle = 36;
                    prize = 10;
                }
                else if (random >= 500 && random < 600)
                {
                    angle = 144;
                    prize = 25;
                }
                else if (random >= 600 && random < 700)
                {
                    angle = 288;
                    prize = 50;
                }
                else if (random >= 700 && random < 800)
                {
                    angle = 108;
                    prize = 100;
                }
                else if (random >= 800 && random < 900)
                {
                    angle = 324;
                    prize = 250;
                }
                else if (random >= 900 && random < 990)
                {
                    angle = 180;
                    prize = 500;
                }
                else if (random >= 990)
                {
                    angle = 252;
                    prize = 1000;
                }

                RebonsPlay.instance.LogEvent("Ad", "Loto Video: " + RebonsPlay.instance.isLoadAd(), "Priz: " + prize, prize);
            }
            else
            {
                RebonsPlay.instance.Error();
            }
        }
        else
        {
            RebonsPlay.instance.NoInternet();
        }
    }

    /// <summary>
    /// Logs the offer. If RebonsPlay reports the promoted app as installed, it pays 700, saves the
    /// Squirrel flag and hides the offer; otherwise it opens the app's store page.
    /// </summary>
    public void SquirrelUp() {
        RebonsPlay.instance.LogEvent("Squirrel Up", "Show", "No", money - RebonsPlay.key);
        if (RebonsPlay.instance.isInstalledApp())
        {
            RebonsPlay.instance.LogEvent("Squirrel Up", "Instal", "Yes", money - RebonsPlay.key);
            AudioManager.instance.EfectSound(Buy);
            money += 700;
            Money.text = (money - RebonsPlay.key) + string.Empty;
            SPlayerPrefs.SetInt("Money", money);
            SPlayerPrefs.SetInt("Squirrel", 1);
            RebonsPlay.instance.Achievement(16);
            Squirel.SetActive(false);
        } else {
            Application.OpenURL("market://details?id=com.rennovo.squirrelup");
        }
    }

    public void NoMoney()
    {
        AudioManager.instance.EfectSound(Block);
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Ukrainian:
                RebonsPlay.instance.ShowToast("Зберіть більше кристалів", false);
                break;
            case SystemLanguage.Belarusian:
            case SystemLanguage.Russian:
                RebonsPlay.instance.ShowToast("Соберите больше кристаллов!", false);
                break;
            default:
                RebonsPlay.instance.ShowToast("Collect more crystals!", false);
                break;

        }
    }

    /// <summary>
    /// Reloads money from SPlayerPrefs, dropping any unsaved change, and plays the Buy sound.
    /// </summary>
    public void RefreshMoney()
    {
        money = SPlayerPrefs.GetInt("Money");
        Money.text = (money - RebonsPlay.key) + string.Empty;

        AudioManager.instance.EfectSound(Buy);

    }

    public void Promo()
    {
        promo.SetActive(true);
    }

    public void BackPromo()
    {
        promo.SetActive(false);
    }

    /// <summary>
    /// Checks the entered text against the stored codes PromoKod0 to PromoKod(countPromo-1); the
    /// first match not yet flagged in Promo+i pays 200, marks it used and returns. The failure
    /// toast appears only when the last index fails, so with countPromo 0 nothing happens.
    /// </summary>
    public void EnterPromo()
    {
        for (int i = 0; i < RebonsPlay.instance.countPromo; i++)
        {
            if (promoText.text == SPlayerPrefs.GetString("PromoKod" + i) && SPlayerPrefs.GetInt("Promo" + i) != 1)
            {

                money += 200;
                SPlayerPrefs.SetInt("Money", money);
                SPlayerPrefs.SetInt("Promo" + i, 1);
                // Re-reads the balance just saved and updates the label.
                RefreshMoney();

                AudioManager.instance.EfectSound(Buy);

                RebonsPlay.instance.LogEvent("Promo", "Yes Kod: " + promoText.text, "Yes", money - RebonsPlay.key);
                switch (Application.systemLanguage)
                {
                    case SystemLanguage.Ukrainian:
                        RebonsPlay.instance.ShowToast("Поздравляємо! Ви получили 200 кристалів!", false);
                        break;
                    case SystemLanguage.Belarusian:
                    case SystemLanguage.Russian:
                        RebonsPlay.instance.ShowToast("Поздравляем! Вы получили 200 кристаллов!", false);
                        break;
                    default:
                        RebonsPlay.instance.ShowToast("Congratulations! You got 200 crystals! ", false);
                        break;
                }
                return;
            }
            else
            {
                if (i == RebonsPlay.instance.countPromo - 1)
                {
                    RebonsPlay.instance.LogEvent("Promo", "No Kod: " + promoText.text, "No", money - RebonsPlay.key);
                    AudioManager.instance.EfectSound(Block);

                    switch (Application.systemLanguage)
                    {
                        case SystemLanguage.Ukrainian:
                            RebonsPlay.instance.ShowToast("Код уже активований або введений невірно", false);
                            break;
                        case SystemLanguage.Belarusian:
                        case SystemLanguage.Russian:
                            RebonsPlay.instance.ShowToast("Код уже активирован либо введен неверно", false);
                            break;
                        default:
                            RebonsPlay.instance.ShowToast("The code has already been activated or entered incorrectly", false);
                            break;
                    }
                }
            }
        }
    }
}
