/*
 * Moves a star-shaped rigidbody from the shared horizontal input on Player, and keeps an on-screen
 * count of the enemy hits it has left. Awake builds the collider outline, fixes the mass and finds
 * the UI objects by name. Start then picks a skin from the saved "SaveScin" digit string for the
 * current level band and shows the first count. After that, FixedUpdate steers every physics step
 * and each Enemy collision lowers the displayed count.
 */
using UnityEngine;
using UnityEngine.UI;

public class Star : MonoBehaviour
{
    float maxSpeed = 5f;
    float Run;

    Rigidbody2D R2D;
    PolygonCollider2D poly;
    Player Player;

    public Sprite[] Pack1;
    public Sprite[] Pack2;
    public Sprite[] Pack3;
    string save;
    SpriteRenderer SR;
    /// <summary>
    /// Selects which block of ten digits in the save string belongs to this shape. With 6, the four
    /// level bands read digits 60–69, 70–79, 80–89 and 90–99.
    /// </summary>
    public int index = 6;
    public int udar;
    public AnimatorOverrideController[] Control;

    Text starCount;
    Vector2[] vertex;

    void Awake()
    {
        poly = gameObject.GetComponent<PolygonCollider2D>();
        R2D = gameObject.GetComponent<Rigidbody2D>();
        Player = GameObject.Find("UI").GetComponent<Player>();
        SR = gameObject.GetComponent<SpriteRenderer>();
        starCount = GameObject.Find("StarCount").GetComponent<Text>();

        // The ten points alternate between outer tips and inner corners to form a five-pointed
        // star, replacing path 0 of the collider.
        vertex = new Vector2[10];
        vertex[0] = new Vector2(0.5f, 0.13f);
        vertex[1] = new Vector2(0.15f, 0.17f);
        vertex[2] = new Vector2(0.0f, 0.48f);
        vertex[3] = new Vector2(-0.15f, 0.16f);
        vertex[4] = new Vector2(-0.5f, 0.10f);
        vertex[5] = new Vector2(-0.245f, -0.13f);
        vertex[6] = new Vector2(-0.28f, -0.47f);
        vertex[7] = new Vector2(0.0f, -0.30f);
        vertex[8] = new Vector2(0.32f, -0.45f);
        vertex[9] = new Vector2(0.258f, -0.12f);

        poly.SetPath(0, vertex);
        R2D.mass = 2f;

    }

    void Start()
    {
        Texture();
        // The count starts at LevelStar + 3 minus hits already taken. With LevelStar 2 and udar 0
        // it shows 5.
        starCount.text = (SPlayerPrefs.GetInt("LevelStar") + 3 - udar) + string.Empty;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Enemy")
        {
            udar += 1;

            // With LevelStar 2, hits one to four show 4 down to 1. The fifth hit, when udar equals
            // 5, blanks the text instead of showing 0.
            if (udar < SPlayerPrefs.GetInt("LevelStar") + 3)
            {
                starCount.text = (SPlayerPrefs.GetInt("LevelStar") + 3 - udar) + string.Empty;
            }
            else
            {
                starCount.text = string.Empty;
            }
        }
    }

    void FixedUpdate()
    {
        Run = Player.Mowe * maxSpeed;

        // Input that agrees with the current direction (or is zero) pushes with force Run*10.
        // Opposing input replaces the speed at once with Run/2. With Mowe -1, Run is -5, so a star
        // moving right jumps to -2.5.
        if (R2D.velocity.x > 0)
        {
            if (Player.Mowe >= 0)
            {
                R2D.AddForce(new Vector2((Run * 10), 0));
            }
            else
            {
                R2D.velocity = new Vector2((Run / 2), R2D.velocity.y);
            }
        }

        else if (R2D.velocity.x < 0)
        {
            if (Player.Mowe <= 0)
            {
                R2D.AddForce(new Vector2((Run * 10), 0));
            }
            else
            {
                R2D.velocity = new Vector2((Run / 2), R2D.velocity.y);
            }
        }

        else if (R2D.velocity.x == 0)
        {
            R2D.velocity = new Vector2((Run / 2), R2D.velocity.y);
        }


        // Caps both axes at ±15 after any push, so repeated AddForce cannot build unbounded speed.
        R2D.velocity = new Vector2(Mathf.Clamp(R2D.velocity.x, -15f, 15f),
                  Mathf.Clamp(R2D.velocity.y, -15f, 15f));

    }

    void Texture()
    {
        save = SPlayerPrefs.GetString("SaveScin");
        int level = Application.loadedLevel - 4;

        if (level >= 1 && level <= 20)
        {
            // Each '1' digit in the band selects the sprite at its offset. Because the loop runs
            // to the end, the last '1' wins, and a block with no '1' leaves the current sprite.
            // The save string needs at least (index+4)*10 digits.
            for (int i = index * 10; i < (index + 1) * 10; i++)
            {
                int val = int.Parse(save.Substring(i, 1));

                if (val == 1)
                {
                    SR.sprite = Pack1[i - index * 10];
                }
            }
        }

        if (level >= 21 && level <= 40)
        {
            for (int i = (index + 1) * 10; i < (index + 2) * 10; i++)
            {
                int val = int.Parse(save.Substring(i, 1));

                if (val == 1)
                {
                    SR.sprite = Pack2[i - (index + 1) * 10];
                }
            }
        }

        if (level >= 41 && level <= 60)
        {
            for (int i = (index + 2) * 10; i < (index + 3) * 10; i++)
            {
                int val = int.Parse(save.Substring(i, 1));

                if (val == 1)
                {
                    // In this band the skin is an animator controller, not a sprite, chosen the
                    // same way by digit offset.
                    gameObject.GetComponent<Animator>().runtimeAnimatorController = Control[i - (index + 2) * 10];
                }
            }
        }

        if (level >= 61 && level <= 80)
        {
            for (int i = (index + 3) * 10; i < (index + 4) * 10; i++)
            {
                int val = int.Parse(save.Substring(i, 1));

                if (val == 1)
                {
                    SR.sprite = Pack3[i - (index + 3) * 10];
                }
            }
        }
    }
}
