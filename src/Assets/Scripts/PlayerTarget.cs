/*
 * While the player stays in this trigger, the parent object slides along x toward the player at 3
 * units per second, keeping its own height.
 */
using UnityEngine;

public class PlayerTarget : MonoBehaviour
{

    Vector2 movement;
    public float moveSpeed = 5f;
    bool target;
    Vector2 start;

    void Start()
    {

    }

    void Update()
    {
        
    }

    void OnTriggerStay2D(Collider2D collision) {

        if (collision.tag.Equals("Player")){
            MoveToPlayer(collision.transform.position);
        }

    }


    void MoveToPlayer(Vector2 Target){
        transform.parent.position = Vector3.MoveTowards(transform.position, new Vector2(Target.x, transform.position.y), 3 * Time.deltaTime);
    }
}
