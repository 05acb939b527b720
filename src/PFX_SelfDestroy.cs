using UnityEngine;

public class PFX_SelfDestroy : MonoBehaviour
{
    /// <summary>
    /// Time.deltaTime is scaled, so under a 0.4 time scale these 0.8 s last 2 s of real time.
    /// </summary>
    float timer = 0.8f;

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        if(timer < 0)
        {
            Destroy(transform.gameObject);
        }
    }
}
