/*
 * Holds references to a highlight animator and CollisionDetect; its Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ScoreHighLightFX : MonoBehaviour
{
    public Animator animScoreHighLight;
    public CollisionDetect collisionDetect;

    void Start()
    {
    }

    void Update()
    {
        
    }
}
