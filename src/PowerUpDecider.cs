/*
 * Picks one power-up type at random for this pickup. After four seconds, once no game over is in
 * progress, it clears the spawner's list of spawned power-ups and destroys the pickup's whole root
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PowerUpDecider : MonoBehaviour
{
    public bool pulsePower;
    public bool sizePower;
    public bool slowmoPower;
    public SpawnerPowerUps spawnerPowerUps;
    // Start is called before the first frame update
    void Start()
    {
        spawnerPowerUps = GameObject.Find("Spawner").GetComponent<SpawnerPowerUps>();

        // The value lies in [0,3): below 1.25 gives size (about 42%), 1.25 to 2.25 gives slow
        // motion, and 2.25 to 3 gives pulse.
        var prob = Random.Range(0f, 3f);

        if(prob < 1.25f) { sizePower = true; }
        if(prob > 1.25f && prob < 2.25f) { slowmoPower = true; }
        if (prob > 2.25f && prob < 3f) { pulsePower = true; }


        StartCoroutine(DestroyPowerUp());
    }

    IEnumerator DestroyPowerUp()
    {
        yield return new WaitForSeconds(4f);
        // Waits out any game over before the pickup is removed.
        yield return new WaitUntil(() => CollisionDetect.gameOver == false);
        spawnerPowerUps.spawnedPowerUps.Clear();
        Destroy(this.gameObject.transform.root.gameObject);
    }
}
