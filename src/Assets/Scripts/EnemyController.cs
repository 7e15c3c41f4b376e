/*
 * Each RemoveHP call subtracts its amount from Pv, and the enemy object is destroyed once Pv
 * reaches zero or below.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    [SerializeField]
    private int Pv;

    void Start()
    {

    }

    public void RemoveHP(int Amount){

        

        Pv = Pv - Amount;
        Debug.Log("HIt : " + gameObject.name);

        if (Pv <= 0){
            Destroy(gameObject);
        }
    }

    void Update()
    {
        
    }

    public void PlayerTargeting(){

        
    }
}
