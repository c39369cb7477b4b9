/*
 * Helpers shared by game scripts: a coroutine that calls a method by name after a delay, and a
 * launch-velocity solver that lands a body on a target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CommonFunctions
{
    /// <summary>
    /// WaitForSeconds uses scaled time, so it stalls while Time.timeScale is 0.
    /// </summary>
    public IEnumerator _waitForSecondsThenMethod(float wait, GameObject sender, string senderScript, string _method)
    {
        yield return new WaitForSeconds(wait);
        (sender.GetComponent(senderScript) as MonoBehaviour).Invoke(_method, 0);
    }

    public Vector2 SetTrajectory(Rigidbody2D rigidbody2D, Vector2 target, float force, float arch = 0.5f)
    {
        arch = Mathf.Clamp(arch, 0.0f, 1.0f);

        Vector2 rbPos = rigidbody2D.position;

        float distanceX = target.x - rbPos.x;
        float distanceY = target.y - rbPos.y;

        float gravityStrength = -Physics2D.gravity.y;
        float static1 = force * force - distanceY * gravityStrength;
        float static2 = static1 * static1 - gravityStrength * gravityStrength * (distanceX * distanceX + distanceY * distanceY);

        // Negative means the target is out of reach at this launch speed.
        if (static2 < 0.0f)
        {
            return Vector2.zero;
        }

        float root = Mathf.Sqrt(static2);
        float time1 = Mathf.Sqrt((static1 - root) * 2.0f) / Mathf.Abs(gravityStrength);
        float time2 = Mathf.Sqrt((static1 + root) * 2.0f) / Mathf.Abs(gravityStrength);
        // time1 and time2 are the low and high arc flight times, blended by arch; with gravity 10,
        // force 10 and a level target 10 away, both are 1.414 s, giving velocity (7.07, 7.07).
        float time = (time2 - time1) * arch + time1;

        float velocityX = distanceX / time;
        float velocityY = distanceY / time + time * gravityStrength / 2.0f;
        Vector2 velocity = new Vector2(velocityX, velocityY);
        return velocity;
    }
}
