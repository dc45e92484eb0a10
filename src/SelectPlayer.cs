/*
 * Lets the player pick which of four shapes to play with, keeping at most two selected through the
 * buttons and saving each choice as 0 or 1 in SPlayerPrefs. Start reads the saved choices and
 * purchase flags, seeds Kub and Circle on the first run, tints each shape image and counts the
 * selection in suma. Each shape button toggles its select counter, writes the value back and
 * recolours the image, then calls NoPlay. NoPlay shows or hides the PausePlay object by comparing
 * the saved choice with the snapshot taken in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectPlayer : MonoBehaviour
{
    /// <summary>
    /// Number of selected shapes. Saved values can make it up to 4, but the toggle methods only add
    /// a shape while it is below 2.
    /// </summary>
    public int suma;
    Image kub;
    Image circle;
    Image star;
    Image treeangle;
    bool buy_star;
    bool buy_treeangle;
    /// <summary>
    /// select1 to select4 are 0 or 1 for Kub, Circle, Star and Treeangle in that order, and their
    /// sum is suma.
    /// </summary>
    int select1;
    int select2;
    int select3;
    int select4;
    /// <summary>
    /// kub1 to triangle1 hold the saved choices as read in Start, or the first-run defaults; NoPlay
    /// compares the current saved values with them to tell whether the selection changed.
    /// </summary>
    int kub1;
    int circle1;
    int star1;
    int triangle1;

    /// <summary>
    /// Scene build index minus 4; selected shapes are tinted dark blue instead of white when this
    /// is 41 or more.
    /// </summary>
    int level;
    GameObject UIPlay;
    public AudioClip Block;

    // Use this for initialization
    void Start()
    {
        level = Application.loadedLevel - 4;
        UIPlay = GameObject.Find("PausePlay");
        kub = GameObject.Find("KubP").GetComponent<Image>();
        circle = GameObject.Find("CircleP").GetComponent<Image>();
        star = GameObject.Find("StarP").GetComponent<Image>();
        treeangle = GameObject.Find("TriangleP").GetComponent<Image>(); 

        kub1 = SPlayerPrefs.GetInt("Kub");
        circle1 = SPlayerPrefs.GetInt("Circle"); 
        star1 = SPlayerPrefs.GetInt("Star"); 
        triangle1 = SPlayerPrefs.GetInt("Treeangle"); 
        
        // Star and Treeangle can only be toggled once their Open_ flag is 1; until then a click
        // plays Block and shows a toast.
        if (SPlayerPrefs.GetInt("Open_star") == 1)
        {
            buy_star = true;
        }

        if (SPlayerPrefs.GetInt("Open_treeangle") == 1)
        {
            buy_treeangle = true;
        }

        // The "one" key stays 0 until this block runs, so the first run forces Kub and Circle on
        // and also updates the snapshot, letting NoPlay treat this default as unchanged.
        if (SPlayerPrefs.GetInt("one") == 0)
        {
            SPlayerPrefs.SetInt("Kub", 1);
            SPlayerPrefs.SetInt("Circle", 1);
            select1 = 1;
            select2 = 1;
            kub1 = 1;
            circle1 = 1;
            SPlayerPrefs.SetInt("one", 1);
        }

        // Each shape gets one of three tints: white if selected below level 41, (0.14, 0.2, 0.47)
        // if selected at level 41 or higher, and black if not selected.
        if (SPlayerPrefs.GetInt("Kub") == 1)
        {
            select1 = 1;
            if (level < 41)
            {
                kub.color = new Color(1, 1, 1);
            }
            else
            {
                kub.color = new Color(0.14f, 0.2f, 0.47f);
            }
        }
        else
        {
            kub.color = new Color(0, 0, 0);
        }

        if (SPlayerPrefs.GetInt("Circle") == 1)
        {
            select2 = 1;
            if (level < 41)
            {
                circle.color = new Color(1, 1, 1);
            }
            else
            {
                circle.color = new Color(0.14f, 0.2f, 0.47f);
            }
        }
        else
        {
            circle.color = new Color(0, 0, 0);
        }

        if (SPlayerPrefs.GetInt("Star") == 1)
        {
            select3 = 1;
            if (level < 41)
            {
                star.color = new Color(1, 1, 1);
            }
            else
            {
                star.color = new Color(0.14f, 0.2f, 0.47f);
            }
        }
        else
        {
            star.color = new Color(0, 0, 0);
        }

        if (SPlayerPrefs.GetInt("Treeangle") == 1)
        {
            select4 = 1;
            if (level < 41)
            {
                treeangle.color = new Color(1, 1, 1);
            }
            else
            {
                treeangle.color = new Color(0.14f, 0.2f, 0.47f);
            }
        }
        else
        {
            treeangle.color = new Color(0, 0, 0);
        }


        suma = select1 + select2 + select3 + select4;
    }

    /// <summary>
    /// Toggles Kub. Deselecting is always allowed; selecting is allowed only while suma is below 2,
    /// otherwise NoPolygon is called and select1 stays 0. Example: with Circle and Star selected
    /// (suma 2) and Kub off, a click leaves select1 at 0, so the switch writes 0 and keeps the
    /// image black.
    /// </summary>
    public void Kub()
    {
        if (select1 == 1)
        {
             select1--;
        }
        else
        {
            if (suma < 2)
            {
                select1++;
            }
            else
            {
                RebonsPlay.instance.NoPolygon();
            }
        }

        switch (select1)
        {
            case 0:
                SPlayerPrefs.SetInt("Kub", 0);
                kub.color = new Color(0, 0, 0);
                break;
            case 1:
                SPlayerPrefs.SetInt("Kub", 1);
                if (level < 41)
                {
                    kub.color = new Color(1, 1, 1);
                }
                else
                {
                    kub.color = new Color(0.14f, 0.2f, 0.47f);
                }
                break;
        }

        // suma is only recomputed in NoPlay, so every toggle must end with this call or the next
        // click would test a stale count.
        NoPlay();
    }

    /// <summary>
    /// Same toggle rule as Kub, applied to select2 and the Circle key.
    /// </summary>
    public void Circle()
    {
        if (select2 == 1)
        {
            select2--;
        }
        else
        {
            if (suma < 2)
            {
                select2++;
            }
            else
            {
                RebonsPlay.instance.NoPolygon();
            }
        }

        switch (select2)
        {
            case 0:
                SPlayerPrefs.SetInt("Circle", 0);
                circle.color = new Color(0, 0, 0);
                break;
            case 1:
                SPlayerPrefs.SetInt("Circle", 1);
                if (level < 41)
                {
                    circle.color = new Color(1, 1, 1);
                }
                else
                {
                    circle.color = new Color(0.14f, 0.2f, 0.47f);
                }
                break;
        }

        NoPlay();
    }

    /// <summary>
    /// Like Kub, but only once the star is bought; a locked star leaves select3 unchanged and shows
    /// a toast in Ukrainian, Russian or, for any other system language, English.
    /// </summary>
    public void Star()
    {
        if (buy_star)
        {
            if (select3 == 1)
            {
                select3--;
            }
            else
            {
                if (suma < 2)
                {
                    select3++;
                }
                else
                {
                    RebonsPlay.instance.NoPolygon();
                }
            }

            switch (select3)
            {
                case 0:
                    SPlayerPrefs.SetInt("Star", 0);
                    star.color = new Color(0, 0, 0);
                    break;
                case 1:
                    SPlayerPrefs.SetInt("Star", 1);
                    if (level < 41)
                    {
                        star.color = new Color(1, 1, 1);
                    }
                    else
                    {
                        star.color = new Color(0.14f, 0.2f, 0.47f);
                    }
                    break;
            }
        }
        else
        {
            AudioManager.instance.EfectSound(Block);
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Ukrainian:
                    RebonsPlay.instance.ShowToast("Перейдіть в магазин, щоб відкрити зірку", false);
                    break;
                case SystemLanguage.Russian:
                    RebonsPlay.instance.ShowToast("Перейдите в магазин, чтобы открыть звезду.", false);
                    break;
                default:
                    RebonsPlay.instance.ShowToast("Go to the store to buy a star.", false);
                    break;
            }
        }

        NoPlay();
    }

    /// <summary>
    /// Same as Star, gated by buy_treeangle and writing the Treeangle key.
    /// </summary>
    public void Treeangle()
    {
        if (buy_treeangle)
        {
            if (select4 == 1)
            {
                select4--;
            }
            else
            {
                if (suma < 2)
                {
                    select4++;
                }
                else
                {
                    RebonsPlay.instance.NoPolygon();
                }
            }

            switch (select4)
            {
                case 0:
                    SPlayerPrefs.SetInt("Treeangle", 0);
                    treeangle.color = new Color(0, 0, 0);
                    break;
                case 1:
                    SPlayerPrefs.SetInt("Treeangle", 1);
                    if (level < 41)
                    {
                        treeangle.color = new Color(1, 1, 1);
                    }
                    else
                    {
                        treeangle.color = new Color(0.14f, 0.2f, 0.47f);
                    }
                    break;
            }
        }
        else
        {
            AudioManager.instance.EfectSound(Block);
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Ukrainian:
                    RebonsPlay.instance.ShowToast("Перейдіть в магазин, щоб відкрити трикутник", false);
                    break;
                case SystemLanguage.Russian:
                    RebonsPlay.instance.ShowToast("Перейдите в магазин, чтобы открыть треугольник.", false);
                    break;
                default:
                    RebonsPlay.instance.ShowToast("Go to the store to buy a triangle.", false);
                    break;
            }
        }

        NoPlay();
    }

    /// <summary>
    /// Shows PausePlay when all four saved values still match the Start snapshot, or when the UI
    /// object's UILogik has a non-zero pause_level and exactly two shapes are selected. Example:
    /// starting with Kub and Circle and swapping Circle for Star breaks the match, so PausePlay
    /// appears only if pause_level is non-zero.
    /// </summary>
    public void NoPlay()
    {
        suma = select1 + select2 + select3 + select4;
        if ((kub1 == SPlayerPrefs.GetInt("Kub") && circle1 == SPlayerPrefs.GetInt("Circle") && star1 == SPlayerPrefs.GetInt("Star") && triangle1 == SPlayerPrefs.GetInt("Treeangle")) || ((GameObject.Find("UI").GetComponent<UILogik>().pause_level != 0) && suma == 2))
        {
            UIPlay.SetActive(true);
        }
        else
        {
            UIPlay.SetActive(false);
        }
    }

    /// <summary>
    /// Unless exactly two shapes are selected, resets the saved choice to Kub and Circle on and
    /// Star and Treeangle off. It changes only SPlayerPrefs, not the select fields or the image
    /// colours.
    /// </summary>
    public void DefaultSetting()
    {
        if (suma != 2)
        {
            SPlayerPrefs.SetInt("Kub", 1);
            SPlayerPrefs.SetInt("Circle", 1);
            SPlayerPrefs.SetInt("Star", 0);
            SPlayerPrefs.SetInt("Treeangle", 0);
        }
    }

}
