/*
 * Eases the object back and forth between DownPos and UpPos. Update advances sinTime toward π and
 * blends the two endpoints through evaluate, then swap exchanges them and resets sinTime once the
 * target is reached.
 */
using UnityEngine;


public class BubbleFloating : MonoBehaviour
{
    public Transform UpPos;
    public Transform DownPos;
    public float moveSpeed;

    Transform current;
    Transform target;

    float sinTime;
    void Start()
    {
        current = DownPos;
        target = UpPos;
        transform.position = current.position;
    }
    void Update() 
    {
        if(transform.position != target.position)
        {
            sinTime += Time.deltaTime * moveSpeed;
            sinTime = Mathf.Clamp(sinTime, 0, Mathf.PI);
            var result = evaluate(sinTime);
            transform.position = Vector3.Lerp(current.position, target.position, result);
        }
        swap();
    }

    public void swap()
    {
        if(transform.position != target.position) { return; }

        var temp = current;
        current = target;
        target = temp;
        sinTime = 0;
    }

    public float evaluate(float x)
    {
        // This is a shifted cosine: x=0 gives 0, x=π/2 gives 0.5 and x=π gives 1, so the motion
        // starts and ends slowly.
        float y = 0.5f * Mathf.Sin(x - Mathf.PI/2) + 0.5f;

        return y;
    }
}
