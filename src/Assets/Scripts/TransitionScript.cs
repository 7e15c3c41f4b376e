/*
 * Resets World to 0 on the GameManager's transition animator. The GameManager script is fetched in
 * Start, so the call is valid only afterwards.
 */
using UnityEngine;

public class TransitionScript : MonoBehaviour
{
    public GameObject GameManagerGO;
    private GameManager GameManagerScript;

    void Start()
    {
        GameManagerScript = GameManagerGO.GetComponent<GameManager>();
    }

    void Update()
    {
        
    }

    public void ChangeIntAnimator(){ 
        GameManagerScript.transitionAnimator.SetInteger("World", 0);
    }
}
