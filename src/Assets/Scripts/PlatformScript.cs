/*
 * Moves a platform along its local up axis at 3 units per second, up or down by upMovement, and
 * reverses when its trigger touches a named limit object.
 */
using UnityEngine;

public class PlatformScript : MonoBehaviour
{

    public bool upMovement; 
    public Rigidbody2D rigidbody;
    
    void Start()
    {
        // Always starts moving downward, whatever the inspector holds.
        upMovement = false;
        rigidbody = GetComponent<Rigidbody2D>();
    }


    void Update()
    {
    }

    void FixedUpdate() {
        // vers le haut
        if (upMovement){
            rigidbody.velocity = transform.up * 3f;
        }
        else{
            rigidbody.velocity = transform.up * -3f;
        }
    }

    /// <summary>
    /// A top limit sends it down and a bottom limit sends it up. Any other collider leaves the
    /// direction unchanged.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collider){
        
        if (collider.gameObject.name == "LimitePlateformeHaut" || collider.gameObject.name == "LimitePlateformeHaut2"){
            upMovement = false;
        }
        if (collider.gameObject.name == "LimitePlateformeBas" || collider.gameObject.name == "LimitePlateformeBas2"){
            upMovement = true;
        }
        
        
    }
}
