// Les deux scènes du jeu, posées en code comme l'éditeur de Unity les aurait posées (sans art : un sprite n'est qu'une couleur).
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    // Un objet à sa place, avec une boîte de collision quand il prend part à un contact.
    static GameObject Objet(string nom, float x = 0, float y = 0, GameObject parent = null, float largeur = 0, float hauteur = 1)
    {
        var objet = new GameObject(nom);
        // The parent is set first so that the position setter turns the world x, y into the
        // parent's local frame. EnemyZone at (8, 0) under Enemy at (8, 0) stores (0, 0); in the
        // other order it would end up at (16, 0).
        objet.transform.parent = parent?.transform;
        objet.transform.position = new Vector3(x, y, 0);
        if (largeur > 0){
            objet.AddComponent<BoxCollider2D>().size = new Vector2(largeur, hauteur);
        }
        return objet;
    }

    // Le chargeur de scène de Unity remplit aussi les champs privés marqués [SerializeField].
    static void Champ(object script, string nom, object valeur)
    {
        // The name must match a non-public instance field on the script's runtime type, case
        // included. An unknown name makes GetField return null, and SetValue then throws.
        script.GetType().GetField(nom, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, valeur);
    }

    public static void Menu()
    {
        var menu = Objet("Menu").AddComponent<MenuManager>();
        // Both panels are built active and without colliders.
        menu.menuPrincipal = Objet("MenuPrincipal");
        menu.menuCredits = Objet("MenuCredits");
    }

    public static void Jeu()
    {
        // Each world parents one platform, so turning a world off hides its platform through
        // activeInHierarchy.
        var noir = Objet("BlackWorld");
        Objet("PlateformeNoire", 4, 2, noir, 2);
        var blanc = Objet("WhiteWorld");
        Objet("PlateformeBlanche", 6, 3, blanc, 2);

        var joueur = Objet("Player", 0, 0, null, 1);
        joueur.tag = "Player";
        joueur.AddComponent<SpriteRenderer>();
        joueur.AddComponent<Rigidbody2D>();
        joueur.AddComponent<Animator>();
        // Attack is a child one unit ahead of the player, so it follows and turns with the player.
        // It starts inactive, so GameObject.Find misses it, and any message to it is refused until
        // it is activated.
        var attaque = Objet("Attack", 1, 0, joueur, 1);
        attaque.AddComponent<PlayerAttack>();
        attaque.SetActive(false);
        var enfant = Objet("Child", 0, 0.5f, joueur);
        enfant.AddComponent<SpriteRenderer>();
        // The names passed to Champ must match PlayerController's private fields exactly.
        var controle = joueur.AddComponent<PlayerController>();
        Champ(controle, "Speed", 5f);
        Champ(controle, "Jumpforce", 8f);
        Champ(controle, "Damage", 2);
        Champ(controle, "Attack", attaque);
        // The three lists grow together, so index i in interrupteurs matches index i in both flag
        // lists. The tutorial switch sits at x 3; the other three sit at 14, 16 and 18.
        foreach (var (nom, x) in new[] { ("InterrupteurTuto", 3f), ("Interrupteur1", 14f), ("Interrupteur2", 16f), ("Interrupteur3", 18f) }){
            controle.interrupteurs.Add(Objet(nom, x, 0, null, 1));
            controle.interrupteursActivés.Add(false);
            controle.interrupteursActivables.Add(false);
        }
        // The doors are three units high, at x 5 and x 20.
        controle.portes.Add(Objet("Porte1", 5, 0, null, 1, 3));
        controle.portes.Add(Objet("Porte2", 20, 0, null, 1, 3));
        controle.EcranFin = Objet("EcranFin");

        var camera = Objet("Main Camera");
        // The camera has no parent, so this z is also its world z. CameraMovement receives the
        // player through its private Player field.
        camera.transform.position = new Vector3(0, 0, -11);
        Champ(camera.AddComponent<CameraMovement>(), "Player", joueur);

        // le sol s'arrête deux unités à droite du départ du joueur
        Objet("Ground", -3, -1, null, 10).layer = 6;
        var ennemi = Objet("Enemy", 8, 0, null, 1);
        ennemi.tag = "Enemy";
        // Layer 7 is the name "Enemy" registered in Partie.Demarrer, so a mask built from that
        // name finds this object.
        ennemi.layer = 7;
        Champ(ennemi.AddComponent<EnemyController>(), "Pv", 4);
        // The 6 × 2 zone is a child centred on the enemy, so it moves with the enemy and is
        // destroyed with it.
        Objet("EnemyZone", 8, 0, ennemi, 6, 2).AddComponent<PlayerTarget>();
        var plateforme = Objet("Platform", 12, 0, null, 2);
        plateforme.AddComponent<Rigidbody2D>();
        plateforme.AddComponent<PlatformScript>();
        // The two marker boxes share the platform's x and width, four units above and three below
        // its start.
        Objet("LimitePlateformeHaut", 12, 4, null, 2);
        Objet("LimitePlateformeBas", 12, -3, null, 2);
        // Vide spans x -20 to 40 at y -10, under the whole level.
        Objet("Vide", 10, -10, null, 60);
        Objet("Artefact", 25, 0, null, 1);

        var gestion = Objet("GameManager");
        // blackWorldMusic is the AudioSource on the GameManager object itself.
        var manager = gestion.AddComponent<GameManager>();
        Champ(manager, "BlackWorld", noir);
        Champ(manager, "WhiteWorld", blanc);
        Champ(manager, "child", enfant);
        Champ(manager, "Player", joueur);
        manager.blackWorldMusic = gestion.AddComponent<AudioSource>();
        var transition = Objet("Transition");
        transition.AddComponent<Animator>();
        // The transition and the manager each hold the other's GameObject.
        transition.AddComponent<TransitionScript>().GameManagerGO = gestion;
        manager.Transition = transition;
    }
}
