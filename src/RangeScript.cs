/*
 * Draws a range ring twice the size of the parent's first child. The ring fades in while at least
 * two "Enemy" colliders are inside its trigger and fades out otherwise. onTrigger counts the
 * enemies inside; blend runs from 0 to 0.1 and becomes the alpha after being multiplied by 10.
 */
using UnityEngine;

public class RangeScript : MonoBehaviour
{
    private Transform targetPos;
    private SpriteRenderer spriteRenderer;
    private float blend;    
    private bool moving;
    public int onTrigger;

    
    private void Start()
    {
        spriteRenderer = transform.GetComponent<SpriteRenderer>();

        // The ring follows child 0 of its parent.
        targetPos = transform.parent.GetChild(0);

        transform.localScale = targetPos.localScale * 2;


        if(transform.parent.gameObject.name == "Animation")
        {
            moving = true;
        }
        else { moving = false; }
    }
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Enemy")
        {
            onTrigger++;

        }
    }
    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Enemy" && onTrigger > 0)
        {
            onTrigger--;
        }
    }
    private void Update()
    {

        if(onTrigger >= 2)
        {
            if(blend < 0.1f) { blend += Time.deltaTime; }
        }
        else
        {
            if(blend > 0f) { blend -= Time.deltaTime; }
        }

        if (moving)
        {
            // Under a parent named "Animation", the world position is the target's position minus
            // the parent's local offset; otherwise the ring stays at the parent's origin.
            transform.position = targetPos.position - transform.parent.localPosition;
        }
        else
        {
            transform.localPosition = Vector2.zero;
        }


        // A blend of 0.05 gives alpha 0.5; blend can pass 0 or 0.1 by one frame's delta, and Lerp
        // clamps the alpha to the range 0 to 1.
        spriteRenderer.color = new Color(0.8627451f, 0.87058824f, 0.8039216f, Mathf.Lerp(0, 1, blend * 10));
    }

}
