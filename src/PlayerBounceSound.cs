/*
 * Plays the "ball" sound on collisions at most once per half second: timer counts up to thresh and
 * is reset to zero each time the sound plays.
 */
using UnityEngine;

public class PlayerBounceSound : MonoBehaviour
{
    float thresh = 0.5f;
    float timer = 0.1f;
    private void OnCollisionEnter2D(Collision2D coll)
    {        
       //play sound
        if(timer >= thresh)
        {
            SoundManager.self.PlaySound("ball");
            timer = 0f;
        }
    }

    void Update()
    {
        if(timer <= thresh)
        {
            timer += Time.deltaTime;           
        }
        else
        {
            // Pins timer to thresh so it stops growing between collisions.
            timer = thresh;

        }
    }
}
