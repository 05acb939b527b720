using UnityEngine;

/// <summary>
/// Follows the first sibling, shifted down-right by offset. For example, (2,3) with offset 0.1
/// gives (2.1,2.9). It also copies rotation and scale.
/// </summary>
public class ShadowScript : MonoBehaviour
{
    public float offset;

    Transform enemyPos;

    // Start is called before the first frame update
    void Start()
    {
        enemyPos = transform.parent.GetChild(0);
    }

    // Update is called once per frame
    void LateUpdate()
    {
        Vector2 newPosition = new Vector2(enemyPos.position.x + offset, enemyPos.position.y - offset);          
        transform.position = newPosition;

        transform.rotation = enemyPos.rotation;
        transform.localScale = enemyPos.localScale;
    }
}
