/*
 * Moves targets the same way as enemies: Start picks one of four equally likely axis directions,
 * and each frame the velocity is reset to that direction times ManagerInGame.self.finalTargetSpeed
 * and DynamicSize.multiplier, so speed changes in ManagerInGame take effect at once.
 */
using UnityEngine;

public class MoveTargetsDynamic : MonoBehaviour
{

    private Rigidbody2D rigidbodyTarget;
    private float screenSize;


    private float targetSpeed;

    
    private void Start()
    {
        targetSpeed = ManagerInGame.self.finalTargetSpeed;
        rigidbodyTarget = GetComponent<Rigidbody2D>();
        // The outer flip chooses horizontal or vertical; the inner flip chooses the sign.
        if(Random.value > 0.5f)
        {
            if (Random.value > 0.5f)
            {
                rigidbodyTarget.velocity = new Vector2(1, 0) * targetSpeed * DynamicSize.multiplier;                
            }
            
            else
            {
                rigidbodyTarget.velocity = new Vector2(-1, 0) * targetSpeed * DynamicSize.multiplier;
            }

        }

        else
        {
            if (Random.value > 0.5f)
            {
                rigidbodyTarget.velocity = new Vector2(0, 1) * targetSpeed * DynamicSize.multiplier;

            }

            else
            {
                rigidbodyTarget.velocity = new Vector2(0, -1) * targetSpeed * DynamicSize.multiplier;

            }

        }
    }
    

    private void Update()
    {
        targetSpeed = ManagerInGame.self.finalTargetSpeed;
        // Runs every frame, so any speed the physics adds or removes on a collision is overwritten
        // and only the direction carries over.
        rigidbodyTarget.velocity = rigidbodyTarget.velocity.normalized * targetSpeed * DynamicSize.multiplier;
    }
}
