/*
 * Drives a triangle rigidbody from Player's shared horizontal input, using the same steering rules
 * as the star but with a heavier body, a higher input multiplier and tighter speed caps. Awake
 * sets the three-point collider and mass, and Start applies the saved skin for the current level
 * band.
 */
using UnityEngine;

public class Triangle : MonoBehaviour
{
    float maxSpeed = 50f;
    float Run;

    Rigidbody2D R2D;
    Player Player;
    /// <summary>
    /// Fixed at 9, so the bands read save digits 90–99, 100–109, 110–119 and 120–129. The save
    /// string needs at least 130 digits.
    /// </summary>
    int index = 9;
    public Sprite[] Pack1;
    public Sprite[] Pack2;
    public Sprite[] Pack3;
    string save;
    SpriteRenderer SR;
    public AnimatorOverrideController[] Control;

    Vector2[] vertex;
    PolygonCollider2D poly;



    void Awake()
    {
        poly = gameObject.GetComponent<PolygonCollider2D>();
        R2D = gameObject.GetComponent<Rigidbody2D>();
        Player = GameObject.Find("UI").GetComponent<Player>();
        SR = gameObject.GetComponent<SpriteRenderer>();

        vertex = new Vector2[3];

        vertex[0] = new Vector2(0.0f, 0.44f);
        vertex[1] = new Vector2(-0.5f, -0.43f);
        vertex[2] = new Vector2(0.5f, -0.43f);

        poly.SetPath(0, vertex);

        R2D.mass = 10f;
    }

    void Start()
    {
        Texture();
    }

    void FixedUpdate()
    {
        // With maxSpeed 50 and Mowe 1, Run is 50. The push is then 500 force, and a reversal sets
        // the speed to ±25 before the clamp below cuts it to ±5.
        Run = Player.Mowe * maxSpeed;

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


        // The ±5 cap on both axes is what actually bounds the speed, since the reversal and
        // resting values can exceed it.
        R2D.velocity = new Vector2(Mathf.Clamp(R2D.velocity.x, -5f, 5f),
                 Mathf.Clamp(R2D.velocity.y, -5f, 5f));
    }

    /// <summary>
    /// Levels outside 1–80 match no band and keep the default look. Inside a band, the last '1'
    /// digit in this shape's ten-digit block decides the sprite or controller.
    /// </summary>
    void Texture()
    {
        save = SPlayerPrefs.GetString("SaveScin");
        int level = Application.loadedLevel - 4;

        if (level >= 1 && level <= 20)
        {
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
                    // The 41–60 band swaps the Animator controller instead of the sprite, indexed
                    // by the digit's offset in its block.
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
