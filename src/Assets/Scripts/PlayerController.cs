/*
 * Drives the player: horizontal movement, grounded jumping, attacks, death and end-screen
 * triggers, and a four-switch puzzle that opens two doors. Each Update first moves, jumps and
 * starts attacks. It then sets door visibility and switch rotation from interrupteursActivés and
 * finally handles an Interaction press. The trigger Stay and Exit callbacks record in
 * interrupteursActivables which switches are in reach, so a press toggles only switches being
 * touched, and some toggles flip linked switches too. interrupteurs, interrupteursActivés and
 * interrupteursActivables need at least four entries and portes two, or indexing in Update throws.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    [SerializeField]
    private float Speed;
    [SerializeField]
    private float Jumpforce;
    /// <summary>
    /// Set and cleared only by ResetJump and read by IsGrounded.
    /// </summary>
    public bool ResetJumpNeeded { get; private set; }
    [SerializeField]
    private GameObject Attack;
    private Animator Animator;
    /// <summary>
    /// Flipped only by CheckAttack. While true, attack presses are ignored.
    /// </summary>
    public bool AttackCD { get; private set; }
    [SerializeField]
    private int Damage;

    private string LookingDirection = "Right";

    // Interrupteurs
    public List<GameObject> interrupteurs = new List<GameObject>();
    /// <summary>
    /// Index i is whether switch i is on. Doors and switch rotations are recomputed from it every
    /// frame.
    /// </summary>
    public List<bool> interrupteursActivés = new List<bool>();
    /// <summary>
    /// Index i stays true only while the player overlaps that switch's trigger.
    /// </summary>
    public List<bool> interrupteursActivables = new List<bool>();
    /// <summary>
    /// portes[0] depends on switch 0 and portes[1] on switches 1, 2 and 3.
    /// </summary>
    public List<GameObject> portes = new List<GameObject>();
    /// <summary>
    /// Hidden in Start and shown on touching "Artefact".
    /// </summary>
    public GameObject EcranFin;

    void Start()
    {
        EcranFin.SetActive(false);
        // attack and CheckAttack use this Animator, so the player object needs one.
        Animator = GetComponent<Animator>();
    }

    void Update()
    {
        Move();
        Jump();
        attack();

        // première porte qui s'ouvre que si l'interrupteur tout à droite est activé
        if (interrupteursActivés[0]){
            // Doors are set every frame, so a door comes back as soon as its condition stops
            // holding.
            portes[0].SetActive(false);
        }
        else{
            portes[0].SetActive(true);
        }

        // deuxième porte qui s'ouvre que si les 3 interrupteurs en bas à droite sont activés
        if (interrupteursActivés[1] && interrupteursActivés[2] && interrupteursActivés[3]){
            portes[1].SetActive(false);
        }
        else{
            portes[1].SetActive(true);
        }

        // on met à jour la rotation des interrupteurs pour symboliser leur état
        if (interrupteursActivés[0]){
            // An on switch is drawn rotated 90 degrees about z and an off switch at 0.
            interrupteurs[0].transform.eulerAngles = new Vector3(0,0,90);
        }
        else{
            interrupteurs[0].transform.eulerAngles = new Vector3(0,0,0);
        }
        if (interrupteursActivés[1]){
            interrupteurs[1].transform.eulerAngles = new Vector3(0,0,90);
        }
        else{
            interrupteurs[1].transform.eulerAngles = new Vector3(0,0,0);
        }
        if (interrupteursActivés[2]){
            interrupteurs[2].transform.eulerAngles = new Vector3(0,0,90);
        }
        else{
            interrupteurs[2].transform.eulerAngles = new Vector3(0,0,0);
        }
        if (interrupteursActivés[3]){
            interrupteurs[3].transform.eulerAngles = new Vector3(0,0,90);
        }
        else{
            interrupteurs[3].transform.eulerAngles = new Vector3(0,0,0);
        }

        // controle des interrupteurs
        if (Input.GetButtonDown("Interaction") && IsGrounded()){

            // interrupteur tout à droite
            if (interrupteursActivables[0]){
                // Interaction works only when grounded. The blocks run in index order, and each
                // reads flags left by the earlier ones, so touching two switches applies both
                // toggles. Switch 0 flips alone and affects only door 0.
                if (interrupteursActivés[0]){
                    interrupteursActivés[0] = false;
                }
                else{
                    interrupteursActivés[0] = true;
                }
            }

            // interrupteur a gauche de l'interrupteur tout à droite
            if (interrupteursActivables[1]){
                // activation et désactivation de l'interrupteur en haut à droite (interrupteur 3)
                if (interrupteursActivés[1]){
                    // Switch 1 flips here, and switch 2 flips with it in both branches. Example:
                    // from 1 off and 2 on, a press gives 1 on and 2 off.
                    interrupteursActivés[1] = false;
                    if (interrupteursActivés[2]){
                        interrupteursActivés[2] = false;
                    }
                    else{
                        interrupteursActivés[2] = true;
                    }
                }
                else{
                    interrupteursActivés[1] = true;

                    if (interrupteursActivés[2]){
                        interrupteursActivés[2] = false;
                    }
                    else{
                        interrupteursActivés[2] = true;
                    }
                    
                }
            }

            // interrupteur en bas à droite (interrupteur 1)
            if (interrupteursActivables[2]){
                // Switch 2 flips and also flips switches 1 and 3. From all off, one press turns 1,
                // 2 and 3 on, which opens door 1.
                if (interrupteursActivés[2]){
                    interrupteursActivés[2] = false;
                    // change l'état de l'interrupteur en haut à gauche (interrupteur 2)
                    if (interrupteursActivés[1]){
                        interrupteursActivés[1] = false;
                    }
                    else{
                        interrupteursActivés[1] = true;
                    }

                    // change l'état de l'interrupteur en bas à gauche
                    if (interrupteursActivés[3]){
                        interrupteursActivés[3] = false;
                    }
                    else{
                        interrupteursActivés[3] = true;
                    }
                    
                    
                }
                else{
                    interrupteursActivés[2] = true;
                    // change l'état de l'interrupteur en haut à gauche (interrupteur 2)
                    if (interrupteursActivés[1]){
                        interrupteursActivés[1] = false;
                    }
                    else{
                        interrupteursActivés[1] = true;
                    }

                    // change l'état de l'interrupteur en bas à gauche
                    if (interrupteursActivés[3]){
                        interrupteursActivés[3] = false;
                    }
                    else{
                        interrupteursActivés[3] = true;
                    }
                    
                }
                
            }

            // interrupteur en bas à gauche (interrupteur 3)
            if (interrupteursActivables[3]){
                // Switch 3 flips together with switch 2, and switch 1 is left alone.
                if (interrupteursActivés[3]){
                    interrupteursActivés[3] = false;

                    // change l'état de l'interrupteur 1
                    if (interrupteursActivés[2]){
                        interrupteursActivés[2] = false;
                    }
                    else{
                        interrupteursActivés[2] = true;
                    }
                }
                else{
                    interrupteursActivés[3] = true;

                    // change l'état de l'interrupteur 1
                    if (interrupteursActivés[2]){
                        interrupteursActivés[2] = false;
                    }
                    else{
                        interrupteursActivés[2] = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Overwrites the whole velocity, x included, with Jumpforce upward, then starts the 0.1 second
    /// lockout.
    /// </summary>
    void Jump(){
        if (Input.GetButtonDown("Jump") && IsGrounded()){
            gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up*Jumpforce;
            StartCoroutine(ResetJump());
        }
    }

    /// <summary>
    /// Only sets the animator flag. The Attack hitbox object is toggled separately by CheckAttack.
    /// </summary>
    void attack(){
        if (!AttackCD && Input.GetButtonDown("Attack")){
            Animator.SetBool("Attack", true);
        }



    }

    /// <summary>
    /// Casts a 1-unit ray straight down from the transform position against the Ground layer only,
    /// so the result depends on where the pivot sits in the sprite. Grounded also requires the
    /// post-jump lockout to be over.
    /// </summary>
    bool IsGrounded(){
        LayerMask mask = LayerMask.GetMask("Ground");
        if (Physics2D.Raycast(transform.position, Vector2.down, 1f, mask).collider != null && ResetJumpNeeded == false){
            return true;
        }
        else {
            return false;
        }
    }

    /// <summary>
    /// h is read before the checks. Axis values between -0.1 and 0.1 move nothing and keep the
    /// current facing. Facing is set by rotating 0 or 180 degrees about y.
    /// </summary>
    void Move(){
        float h = Input.GetAxis("Horizontal") * Speed;
        
        if (Input.GetAxis("Horizontal") > 0.1f){
            gameObject.transform.eulerAngles = new Vector3(0,0,0);
            h *= Time.deltaTime;
            transform.Translate(h,0,0);  
        }
        else if (Input.GetAxis("Horizontal") < -0.1f){
            LookingDirection = "Left";
            gameObject.transform.eulerAngles = new Vector3(0,180,0);
            h *= Time.deltaTime;
            // Translate works in local space, and after the 180 degree flip local +x points world
            // left. So -h, positive here, moves left. Example: axis -0.5, Speed 4, deltaTime 0.02
            // gives h = -0.04 and 0.04 units left.
            transform.Translate(-h,0,0);
        }
    }

    /// <summary>
    /// Right after takeoff the ground ray can still hit, so holding this flag for 0.1 seconds keeps
    /// IsGrounded false and blocks a second jump.
    /// </summary>
    IEnumerator ResetJump(){
        ResetJumpNeeded = true;
        yield return new WaitForSeconds(0.1f);
        ResetJumpNeeded = false;
    }

    /// <summary>
    /// Each call flips the state. The first enables the hitbox and sets AttackCD. The next disables
    /// the hitbox, clears the animator flag and AttackCD. Calls must come in pairs, or the hitbox
    /// stays on and new attacks stay blocked.
    /// </summary>
    public void CheckAttack(){
        if (AttackCD){
                Attack.SetActive(false);
                Animator.SetBool("Attack", false);
                AttackCD = false;
            }
        else{
            Attack.SetActive(true);
            AttackCD = true;
            }
    }

    /// <summary>
    /// Touching "Vide" reloads "Jeu", which resets every switch and door.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collider){
        if (collider.gameObject.name == "Vide"){
            SceneManager.LoadScene("Jeu");
        }

        if (collider.gameObject.name == "Artefact"){
            EcranFin.SetActive(true);
        }
    }

    /// <summary>
    /// Stay, not Enter, sets the flag on each physics step while the player overlaps the switch,
    /// and OnTriggerExit2D clears it.
    /// </summary>
    void OnTriggerStay2D(Collider2D collider){
        //interrupteur tuto
        if (collider.gameObject.name == "InterrupteurTuto"){
            interrupteursActivables[0] = true;
        }

        // interrupteur en haut à droite
        if (collider.gameObject.name == "Interrupteur1"){
            interrupteursActivables[1] = true;
        }

        // interrupteur en bas à droite
        if (collider.gameObject.name == "Interrupteur2"){
            interrupteursActivables[2] = true;
        }

        // interrupteur en bas à gauche
        if (collider.gameObject.name == "Interrupteur3"){
            interrupteursActivables[3] = true;
        }
    }

    void OnTriggerExit2D(Collider2D collider){

        if (collider.gameObject.name == "InterrupteurTuto"){
            interrupteursActivables[0] = false;
        }
        if (collider.gameObject.name == "Interrupteur1"){
            interrupteursActivables[1] = false;
        }
        if (collider.gameObject.name == "Interrupteur2"){
            interrupteursActivables[2] = false;
        }
        if (collider.gameObject.name == "Interrupteur3"){
            interrupteursActivables[3] = false;
        }

    }

    /// <summary>
    /// Only solid collisions with objects tagged Enemy reload the scene. Trigger contacts do not
    /// count here.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collider){

        if (collider.gameObject.tag == "Enemy"){
            SceneManager.LoadScene("Jeu");
        }
    }
    
}
