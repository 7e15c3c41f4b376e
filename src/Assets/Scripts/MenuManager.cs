/*
 * Main menu buttons: Play loads the "Jeu" scene, Credits and Back swap which of the two panels is
 * active, and Quit exits. The credits panel starts hidden.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    public GameObject menuPrincipal;
    public GameObject menuCredits;

    void Start()
    {
        menuCredits.SetActive(false);
    }

    void Update()
    {
        
    }

    public void OnClickPlay(){
        SceneManager.LoadScene("Jeu");
    }

    public void OnClickCredits(){
        menuCredits.SetActive(true);
        menuPrincipal.SetActive(false);
    }

    public void OnClickBack(){
        menuPrincipal.SetActive(true);
        menuCredits.SetActive(false);
    }

    public void OnClickQuit(){
        Application.Quit();
    }
}
