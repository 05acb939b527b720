/*
 * Starts an enemy moving in one of four axis directions, each equally likely through two coin
 * flips. Each frame it rescales the velocity to ManagerInGame.self.finalEnemySpeed times
 * DynamicSize.multiplier and keeps the current direction. inRange tracks contact with
 * "Target"-tagged triggers.
 */
using UnityEngine;

public class MoveEnemiesDynamic : MonoBehaviour
{
    private CircleCollider2D circleColl;

    public bool inRange;

    private Rigidbody2D rigidbodyEnemy;
    private float enemySpeed;
    
    private void Start()
    {
        circleColl = transform.GetComponent<CircleCollider2D>();
        enemySpeed = ManagerInGame.self.finalEnemySpeed;
        rigidbodyEnemy = GetComponent<Rigidbody2D>();
        if(Random.value > 0.5f)
        {
            if(Random.value > 0.5f)
            {
                rigidbodyEnemy.velocity = new Vector2(1, 0) * enemySpeed * DynamicSize.multiplier;                          
            }
                
            else
            {
                rigidbodyEnemy.velocity = new Vector2(-1, 0) * enemySpeed * DynamicSize.multiplier;

            }
                
        }
            
        else
        {
            if (Random.value > 0.5f)
            {
                rigidbodyEnemy.velocity = new Vector2(0, 1) * enemySpeed * DynamicSize.multiplier;
                
            }
                
            else
            {
                rigidbodyEnemy.velocity = new Vector2(0, -1) * enemySpeed * DynamicSize.multiplier;
                
            }
                
        }

    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        // Sets the flag on entering a "Target" trigger; other tags leave it unchanged.
        inRange |= coll.gameObject.tag == "Target";       
    }
    private void OnTriggerExit2D(Collider2D coll)
    {
        // Clears the flag on leaving any "Target" trigger, even if another Target still overlaps.
        inRange &= coll.gameObject.tag != "Target";
    }

    private void Update()
    {
        enemySpeed = ManagerInGame.self.finalEnemySpeed;
        // normalized keeps only the direction, so bounces change the heading but not the speed;
        // e.g. velocity (0,-7) with speed 2 and multiplier 1.5 becomes (0,-3). A zero velocity
        // stays zero.
        rigidbodyEnemy.velocity = rigidbodyEnemy.velocity.normalized * enemySpeed * DynamicSize.multiplier;
    }
}
