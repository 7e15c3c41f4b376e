// Les tâches du jeu, jouées ligne à ligne par le démarrage dans ses scènes. L'état du moteur est statique : une seule classe.
using UnityEngine;
using Xunit;

public class JeuTests
{
    /// <summary>
    /// Collects everything Partie prints, for the assertions on its text.
    /// </summary>
    readonly StringWriter sortie = new();

    /// <summary>
    /// xUnit builds a new instance for each test. The engine state is static, so the output, axes
    /// and quit flag are reset and Menu is loaded again before every test.
    /// </summary>
    public JeuTests()
    {
        Console.SetOut(sortie);
        Input.axes.Clear();
        Application.hasQuit = false;
        Partie.Demarrer();
    }

    static void Lignes(params string[] lignes) => Array.ForEach(lignes, Partie.Ligne);
    /// <summary>
    /// The Play click's frame loads Jeu at its end, so every given line is played in the started
    /// Jeu scene.
    /// </summary>
    static void Jeu(params string[] lignes) => Lignes(lignes.Prepend("Menu.OnClickPlay").ToArray());

    /// <summary>
    /// Holds the axis at 1 for the given number of frames, then plays one more frame that sets it
    /// back to 0.
    /// </summary>
    static void Marcher(int images) => Lignes(Enumerable.Repeat("Horizontal=1", images).Append("Horizontal=0").ToArray());
    /// <summary>
    /// Finds inactive objects too, unlike Actif, which goes through GameObject.Find.
    /// </summary>
    static GameObject Objet(string nom) => Engine.objects.Find(o => o.name == nom);
    static bool Actif(string nom) => GameObject.Find(nom) != null;
    static bool[] Actifs(params string[] noms) => noms.Select(Actif).ToArray();
    static Vector3 Position(string nom) => Objet(nom).transform.position;
    /// <summary>
    /// Rounded to three places to absorb float error from the quaternion turns in Transform.
    /// </summary>
    static float[] Abscisses(params string[] noms) => noms.Select(n => MathF.Round(Position(n).x, 3)).ToArray();
    static float Rotation(string nom) => Objet(nom).transform.eulerAngles.z;
    static float[] Rotations() => new[] { "Interrupteur1", "Interrupteur2", "Interrupteur3" }.Select(Rotation).ToArray();
    static Vector2 Vitesse(string nom) => Objet(nom).GetComponent<Rigidbody2D>().velocity;
    static Color Couleur(string nom) => Objet(nom).GetComponent<SpriteRenderer>().color;
    /// <summary>
    /// Returns 0 while the parameter has never been set.
    /// </summary>
    static int World() => Objet("Transition").GetComponent<Animator>().GetInteger("World");

    [Fact]
    public void CreditsPuisRetour()
    {
        Assert.Equal([true, false], Actifs("MenuPrincipal", "MenuCredits"));
        Lignes("Menu.OnClickCredits");
        Assert.Equal([false, true], Actifs("MenuPrincipal", "MenuCredits"));
        Lignes("Menu.OnClickBack");
        Assert.Equal([true, false], Actifs("MenuPrincipal", "MenuCredits"));
    }

    [Fact]
    public void JouerChargeLeJeu()
    {
        Jeu();
        Assert.Contains("scene Jeu", sortie.ToString());
        // Contains is used, so any parameters the Animator appends after the velocity do not
        // matter.
        Assert.Contains("Player active position (0, 0, 0) rotation (0, 0, 0) color (0.5, 0.5, 0.5) velocity (0, 0)", sortie.ToString());
    }

    [Fact]
    public void QuitterArreteLaLecture()
    {
        // The Quit frame still plays, but the credits line after it is never read.
        Partie.Jouer(new StringReader("Menu.OnClickQuit\nMenu.OnClickCredits\n"));
        Assert.True(Application.hasQuit);
        Assert.False(Actif("MenuCredits"));
    }

    [Fact]
    public void ChangementDeMondeMaintenuPuisRelache()
    {
        Jeu();
        var musique = Objet("GameManager").GetComponent<AudioSource>();
        Assert.Equal([true, false, true], Actifs("WhiteWorld", "PlateformeNoire", "PlateformeBlanche"));
        Assert.Equal((0f, Color.grey, Color.black), (musique.volume, Couleur("Player"), Couleur("Child")));
        // The empty line is one more frame with WorldChange still at 1, since axes keep their
        // value.
        Lignes("WorldChange=1", "");
        Assert.Equal([false, true, false], Actifs("WhiteWorld", "PlateformeNoire", "PlateformeBlanche"));
        Assert.Equal((1f, Color.white, 2), (musique.volume, Couleur("Child"), World()));
        // Releasing to 0 and pressing again switches back to the white world.
        Lignes("WorldChange=0", "WorldChange=1");
        Assert.Equal([true, false], Actifs("WhiteWorld", "BlackWorld"));
        Assert.Equal(1, World());
    }

    [Fact]
    public void FinDeLaTransition()
    {
        Jeu("WorldChange=1", "Transition.ChangeIntAnimator");
        Assert.Equal(0, World());
        Lignes("WorldChange=0", "WorldChange=1", "GameManager.ChangeIntAnimator");
        Assert.Equal(0, World());
    }

    [Fact]
    public void RetourAuMenu()
    {
        Jeu();
        // Only the stored value changes; frames still advance time by the same step.
        Time.timeScale = 0;
        Lignes("GameManager.OnClickMainMenu");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal([true, false], Actifs("MenuPrincipal", "Player"));
    }

    [Fact]
    public void MarcheDansLesDeuxSensAvecLaCamera()
    {
        // This gives two moving frames, because the empty line keeps Horizontal at 1.
        Jeu("Horizontal=1", "");
        Assert.Equal([0.2f, 1.2f, 0.2f, 0.2f], Abscisses("Player", "Attack", "Child", "Main Camera"));
        Assert.Equal(-11, Position("Main Camera").z);
        Lignes("Horizontal=-1");
        // Turning sets a y rotation of 180. Attack's local offset (1, 0, 0), turned 180 degrees
        // about y, becomes (-1, 0, 0), hence 0.1 - 1 = -0.9.
        Assert.Equal(new Vector3(0, 180, 0), Objet("Player").transform.eulerAngles);
        Assert.Equal([0.1f, -0.9f, 0.1f], Abscisses("Player", "Attack", "Main Camera"));
        Lignes("Horizontal=0", "");
        // With the axis back at 0, the player stays at 0.1.
        Assert.Equal([0.1f], Abscisses("Player"));
    }

    [Fact]
    public void SautEtSesRefus()
    {
        Jeu("Jump");
        Assert.Equal(new Vector2(0, 8), Vitesse("Player"));
        var corps = Objet("Player").GetComponent<Rigidbody2D>();
        corps.velocity = default;
        // A jump is refused for these four frames and the next; the jump after that is accepted.
        Lignes("Jump", "", "", "", "Jump");
        Assert.Equal(default, corps.velocity);
        Lignes("Jump");
        Assert.Equal(new Vector2(0, 8), corps.velocity);
        corps.velocity = default;
        // Thirty frames to the right carry the player past the end of Ground at x 2, where a jump
        // is refused.
        Marcher(30);
        Lignes("Jump");
        Assert.Equal(default, corps.velocity);
    }

    [Fact]
    public void FrappeEtSaZone()
    {
        Jeu("Attack");
        var animation = Objet("Player").GetComponent<Animator>();
        Assert.True(animation.GetBool("Attack"));
        Lignes("Player.CheckAttack");
        Assert.True(Actif("Attack"));
        animation.SetBool("Attack", false);
        Lignes("Attack");
        Assert.False(animation.GetBool("Attack"));
        Lignes("Player.CheckAttack");
        Assert.False(Actif("Attack"));
        Lignes("Attack");
        Assert.True(animation.GetBool("Attack"));
    }

    [Fact]
    public void CoupsJusquALaFinDeLEnnemi()
    {
        // Attack starts inactive, so the message is refused and printed as not active.
        Jeu("Attack.OnTriggerEnter2D:Enemy");
        Assert.Contains("Attack.OnTriggerEnter2D:Enemy: not active in the scene", sortie.ToString());
        // The door hit in between is not counted: exactly one hit line names the enemy.
        Lignes("Player.CheckAttack", "Attack.OnTriggerEnter2D:Porte1", "Attack.OnTriggerEnter2D:Enemy");
        Assert.Single(sortie.ToString().Split('\n'), l => l == "HIt : Enemy");
        Assert.True(Actif("Enemy"));
        Lignes("Attack.OnTriggerEnter2D:Enemy");
        // The second hit removes the enemy together with its EnemyZone child, and Partie reports
        // the child as destroyed.
        Assert.Null(Objet("EnemyZone"));
        Assert.Contains("EnemyZone destroyed", sortie.ToString());
    }

    [Fact]
    public void PoursuiteDuJoueur()
    {
        Jeu();
        // Lifting the enemy to y 1 checks that the chase changes x only.
        Objet("Enemy").transform.position = new Vector3(8, 1, 0);
        Lignes("EnemyZone.OnTriggerStay2D:Player");
        // One frame moves the enemy 0.06 toward the player at x 0, and its zone child moves with
        // it.
        Assert.Equal([7.94f, 7.94f], Abscisses("Enemy", "EnemyZone"));
        Assert.Equal(1, Position("Enemy").y);
        // A stay message about Ground moves nothing.
        Lignes("EnemyZone.OnTriggerStay2D:Ground");
        Assert.Equal([7.94f], Abscisses("Enemy"));
    }

    [Fact]
    public void InterrupteurTutoEtPorte1()
    {
        // Both words share one frame. The trigger message is sent in the physics step, before
        // Update sees the Interaction press.
        Jeu("Player.OnTriggerStay2D:InterrupteurTuto Interaction", "");
        Assert.Equal((false, 90f), (Actif("Porte1"), Rotation("InterrupteurTuto")));
        Lignes("Interaction", "");
        Assert.Equal((true, 0f), (Actif("Porte1"), Rotation("InterrupteurTuto")));
        // After the player leaves the switch, Interaction no longer changes the door.
        Lignes("Player.OnTriggerExit2D:InterrupteurTuto", "Interaction", "");
        Assert.True(Actif("Porte1"));
    }

    [Fact]
    public void TroisInterrupteursEtPorte2()
    {
        Jeu("Player.OnTriggerStay2D:Interrupteur2 Interaction", "");
        Assert.False(Actif("Porte2"));
        // Rotations reads eulerAngles.z of the three numbered switches.
        Assert.Equal([90f, 90f, 90f], Rotations());
        Lignes("Player.OnTriggerExit2D:Interrupteur2 Player.OnTriggerStay2D:Interrupteur1 Interaction", "");
        Assert.True(Actif("Porte2"));
        Assert.Equal([0f, 0f, 90f], Rotations());
        // A jump with Interaction, then thirty walking frames away from the switches, changes no
        // rotation.
        Lignes("Jump Interaction", "");
        Marcher(30);
        Lignes("Interaction", "");
        Assert.Equal([0f, 0f, 90f], Rotations());
    }

    [Fact]
    public void PlateformeQuiFaitDemiTour()
    {
        Jeu("");
        // One frame after the scene starts, the platform moves down at 3.
        Assert.Equal(new Vector2(0, -3), Vitesse("Platform"));
        Lignes("Platform.OnTriggerEnter2D:LimitePlateformeBas", "");
        Assert.Equal(new Vector2(0, 3), Vitesse("Platform"));
        // A Ground contact leaves the direction unchanged.
        Lignes("Platform.OnTriggerEnter2D:Ground", "");
        Assert.Equal(new Vector2(0, 3), Vitesse("Platform"));
        Lignes("Platform.OnTriggerEnter2D:LimitePlateformeHaut", "");
        Assert.Equal(new Vector2(0, -3), Vitesse("Platform"));
    }

    [Fact]
    public void MortParLeVideEtParUnEnnemi()
    {
        Jeu();
        Marcher(2);
        var joueur = Objet("Player");
        Lignes("Player.OnCollisionEnter2D:Ground");
        // Landing on Ground keeps the same Player object.
        Assert.Same(joueur, Objet("Player"));
        Lignes("Player.OnTriggerEnter2D:Vide");
        // A new Player object back at x 0 shows that the scene was rebuilt after the fall.
        Assert.NotSame(joueur, Objet("Player"));
        Assert.Equal(0, Position("Player").x);
        joueur = Objet("Player");
        Lignes("Player.OnCollisionEnter2D:Enemy");
        // Touching the enemy rebuilds the scene as well.
        Assert.NotSame(joueur, Objet("Player"));
    }

    [Fact]
    public void EcranDeFin()
    {
        Jeu();
        // EcranFin starts inactive; touching the artefact shows it.
        Assert.False(Actif("EcranFin"));
        Lignes("Player.OnTriggerEnter2D:Artefact");
        Assert.True(Actif("EcranFin"));
    }
}
