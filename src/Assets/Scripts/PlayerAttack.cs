/*
 * Deals 2 damage to the EnemyController of any layer 7 object entering this trigger.
 */
using UnityEngine;

public class PlayerAttack : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision) {

        if (collision.gameObject.layer.Equals(7)){
            collision.gameObject.GetComponent<EnemyController>().RemoveHP(2);
        }

        
    }
}
