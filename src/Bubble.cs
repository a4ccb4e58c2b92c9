/*
 * Pushes a bubble sideways once with an impulse on its x axis, then destroys it after the number
 * of frames held in cooldown.
 */
using UnityEngine;
using System.Collections;

public class Bubble : MonoBehaviour
{
    public Rigidbody rigidbodyBubble;

    public float forcePulse;

    public float cooldown;

    bool vaMourir=false;

    void Start()
    {
        this.StartCoroutine(BubbleRestTime());
        rigidbodyBubble.AddForce(new Vector3(forcePulse, 0), ForceMode.Impulse);
    }

    IEnumerator BubbleRestTime()
    {
        this.vaMourir=true;

        while(vaMourir)
        {
            // This counts frames, not seconds: with cooldown 3, the object is destroyed on the
            // third frame the loop runs.
            this.cooldown = this.cooldown-1;
            if(this.cooldown <= 0)
            {
                this.vaMourir=false;
                Destroy(this.gameObject);
            }
            yield return null;
        }
    }
}
