/*
 * Gives a Player-tagged body that enters the trigger an upward launch and shows the spring as
 * pressed until it leaves. The level number is the loaded scene index minus 4; below 41 the look
 * is a sprite swap, from 41 up it is the Animator's "On" integer.
 */
using UnityEngine;

public class Spring : MonoBehaviour {

    Rigidbody2D player;
    public float power;
    public Sprite off;
    public Sprite on;
    public AudioClip spring;

    SpriteRenderer SR;
    Animator Anim;
    int level;

    void Start()
    {
        SR = gameObject.GetComponent<SpriteRenderer>();
        Anim = gameObject.GetComponent<Animator>();
        level = Application.loadedLevel - 4;
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            AudioManager.instance.EfectSound(spring);
            // Enter and exit check the same level threshold, so each pressed look is undone by the
            // matching released look.
            if (level < 41)
            {
                SR.sprite = on;
            }
            else {
                Anim.SetInteger("On", 1);
            }

            player = coll.gameObject.GetComponent<Rigidbody2D>();
            // Only the vertical speed is replaced with power. Horizontal momentum is kept, so the
            // same launch height results whatever the arrival speed.
            player.velocity = new Vector2(player.velocity.x, power);
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {

            if (level < 41)
            {
                SR.sprite = off;
            }
            else
            {
                Anim.SetInteger("On", 0);
            }
        }
    }
}
