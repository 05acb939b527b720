/*
 * Applies three timed power-ups: a point effector force, a halved player scale and slowed global
 * time. A coroutine undoes each one after powerUpDuration seconds. self exposes the last awakened
 * instance to other scripts, and KillAllPowerUps resets all three values at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PowerUpActivationScript : MonoBehaviour
{
    public PointEffector2D pointEffector;
    public GameObject playerCtrlEffectors;

    public int powerUpDuration = 15;

    public static PowerUpActivationScript self { get; private set; }

    private void Awake()
    {
        self = this;
    }


    public void ActivatePointEffector()
    {
        pointEffector.forceMagnitude = 50f;
        StartCoroutine(DisablePointEffector());

    }
    IEnumerator DisablePointEffector()
    {
        // WaitForSeconds counts scaled time, so while slow motion is active (timeScale 0.4) a
        // 15-second duration lasts about 37.5 real seconds.
        yield return new WaitForSeconds(powerUpDuration);

        pointEffector.forceMagnitude = 0f;
    }

    public void ActivateSizeEffector()
    {
        playerCtrlEffectors.transform.localScale = new Vector2(0.5f, 0.5f);
        StartCoroutine(DisableSizeEffector());
    }
    IEnumerator DisableSizeEffector()
    {
        yield return new WaitForSeconds(powerUpDuration);

        playerCtrlEffectors.transform.localScale = new Vector2(1, 1);
    }

    public void ActivateSlowMoEffector()
    {
        // A timeScale of 0.4 runs the game at 40% speed.
        Time.timeScale = 0.4f;
        StartCoroutine(DisableSlowMoEffector());
    }
    IEnumerator DisableSlowMoEffector()
    {
        yield return new WaitForSeconds(powerUpDuration);
        // Sets 1 rather than restoring any earlier value.
        Time.timeScale = 1f;
    }


    public void KillAllPowerUps()
    {
        pointEffector.forceMagnitude = 0f;
        playerCtrlEffectors.transform.localScale = new Vector2(1, 1);
        Time.timeScale = 1f;
    }

}
