/*
 * Camera snaps to the player's x and y after each frame, keeping depth -11.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    [SerializeField]
    private GameObject Player;

    void Start()
    {
        
    }

    void LateUpdate()
    {
        transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y, -11f);
    }
}
