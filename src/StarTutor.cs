/*
 * Kills enemies that touch this trigger during the tutorial. Each kill lowers the tutorial's
 * starUdar, plays a sound and spawns a "DeadEnemy" prefab in the enemy's place.
 */
using UnityEngine;

public class StarTutor : MonoBehaviour
{

    public AudioClip kill;
    public Tutorial tutor;

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Enemy")
        {
            tutor.starUdar -= 1;
            AudioManager.instance.EfectSound(kill);
            Destroy(coll.gameObject);
            // Destroy takes effect at the end of the frame, so the enemy's transform can still be
            // read here. The z of -3 sets the effect's depth.
            Instantiate(Resources.Load("DeadEnemy"), new Vector3(coll.gameObject.transform.position.x, coll.gameObject.transform.position.y, -3), coll.gameObject.transform.rotation);
        }
    }
}
