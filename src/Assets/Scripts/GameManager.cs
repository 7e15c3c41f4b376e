/*
 * Switches the scene between a black and a white world by choosing which world object is active,
 * setting the music volume and recoloring the player's child sprite. Start calls ChangeWorld once.
 * Update calls it again on each press of the WorldChange axis and sets the transition animator's
 * World integer to the new world. ChangeIntAnimator puts that integer back to 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    [SerializeField]
    private GameObject BlackWorld;
    [SerializeField]
    private GameObject WhiteWorld;
    [SerializeField]
    private GameObject child;
    [SerializeField]
    private GameObject Player;
    /// <summary>
    /// Only "Black" and "White" are compared, and ChangeWorld swaps between them.
    /// </summary>
    private string CurWorld = "Black";
    private float ChangingWorldButton;
    private bool ChangingWorldBool;
    public AudioSource blackWorldMusic;
    public GameObject Transition;
    public Animator transitionAnimator;

    void Start()
    {
        // CurWorld starts as "Black", so this first call shows the white world with the
        // black-world music muted.
        ChangeWorld();
        blackWorldMusic.volume = 0;
        // Assigned here, so this overrides anything set on the public field in the inspector, and
        // Transition must carry an Animator.
        transitionAnimator = Transition.GetComponent<Animator>();
    }

    void Update()
    {
        ChangingWorldButton = Input.GetAxis("WorldChange");
        // The axis must pass 0.9 to fire and drop below 0.3 to rearm, so holding the button
        // toggles only once and values in between change nothing.
        if (ChangingWorldButton > 0.9f){
            if (!ChangingWorldBool){
            ChangeWorld();
            // CurWorld already holds the new world here, giving 2 after switching to black and 1
            // after switching to white.
            if (CurWorld.Equals("Black")){
                transitionAnimator.SetInteger("World", 2);
            }
            else{
                transitionAnimator.SetInteger("World", 1);
            }
            
            ChangingWorldBool = true;
        }
        }
        else if (ChangingWorldButton < 0.3f && ChangingWorldBool){
            ChangingWorldBool = false;
        }

    }

    public void ChangeWorld(){
        if (CurWorld.Equals("Black")){
            CurWorld = "White";
            blackWorldMusic.volume = 0;
            WhiteWorld.SetActive(true);
            BlackWorld.SetActive(false);
            // The player stays grey in both worlds, and only the child's color differs.
            Player.GetComponent<SpriteRenderer>().color = Color.grey;
            child.GetComponent<SpriteRenderer>().color = Color.black;
        }

        else{
            CurWorld = "Black";
            blackWorldMusic.volume = 1;
            WhiteWorld.SetActive(false);
            BlackWorld.SetActive(true);
            Player.GetComponent<SpriteRenderer>().color = Color.grey;
            child.GetComponent<SpriteRenderer>().color = Color.white;
        }
    }

    public void OnClickMainMenu(){
        // timeScale is global and carries over to the loaded scene, so it is reset to normal
        // first.
        Time.timeScale = 1f;
        SceneManager.LoadScene("Menu");
    }

    /// <summary>
    /// Brings World back to 0, the same value TransitionScript sets through this object's
    /// transitionAnimator field.
    /// </summary>
    public void ChangeIntAnimator(){ 
        transitionAnimator.SetInteger("World", 0);
    }
    
}
