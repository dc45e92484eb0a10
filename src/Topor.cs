/*
 * Swings an object back and forth around z once a start delay of Run seconds has passed. Each
 * physics step turns it by speed degrees. The direction flips when eulerAngles.z (0–360) falls
 * within five degrees above Right (then turning negative) or Left (then turning positive).
 */
using UnityEngine;

public class Topor : MonoBehaviour
{

    bool invert;
    public int Right;
    public int Left;
    public float speed;

    bool run;
    public float Run;

    void Start()
    {
        Invoke("StartRun", Run);
    }

    void FixedUpdate()
    {
        if (transform.eulerAngles.z >= Right)
        {

            if (transform.eulerAngles.z <= Right + 5)
            {
                invert = true;
            }
        }


        if (transform.eulerAngles.z >= Left)
        {

            if (transform.eulerAngles.z <= Left + 5)
            {
                invert = false;
            }
        }




        if (invert && run)
        {
            transform.Rotate(0, 0, (speed * -1));
        }
        else if (run)
        {
            transform.Rotate(0, 0, speed);
        }

    }

    void StartRun()
    {
        run = true;
    }

}
