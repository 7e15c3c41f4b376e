// Le démarrage : fait la part du moteur Unity. Il pose les scènes, fait tourner une image par ligne tapée et affiche ce qui change.
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

// Demarrer has to run first. It registers the scenes and runs the frame that loads Menu. After
// that, each line of standard input plays one frame, until the input ends or the game quits.
Partie.Demarrer();
Partie.Jouer(Console.In);

public static class Partie
{
    /// <summary>
    /// Holds the last printed state line of each object, so a frame prints only objects that are
    /// new or changed. The scene-load hook clears it, so a new scene is printed in full.
    /// </summary>
    static readonly Dictionary<GameObject, string> vus = new();

    public static void Demarrer()
    {
        // With the invariant culture, float.Parse reads "0.5" and printed numbers use a dot
        // whatever the machine's locale. The expected test strings rely on this.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // These indices match the layers set in Scenes (Ground 6, Enemy 7), so
        // LayerMask.GetMask("Ground") gives 1 << 6 = 64.
        LayerMask.names[6] = "Ground";
        LayerMask.names[7] = "Enemy";
        SceneManager.builders["Menu"] = Scenes.Menu;
        SceneManager.builders["Jeu"] = Scenes.Jeu;
        SceneManager.sceneLoaded = nom => { vus.Clear(); Console.WriteLine("scene " + nom); };
        SceneManager.LoadScene("Menu");
        // LoadScene only queues Menu. This frame builds it at its end, and then every object is
        // printed.
        Image(null);
    }

    public static void Jouer(TextReader entree)
    {
        string ligne;
        // The quit flag is tested before the next line is read, so once a frame calls
        // Application.Quit no later line is played.
        while (!Application.hasQuit && (ligne = entree.ReadLine()) != null){
            Ligne(ligne);
        }
    }

    // Une ligne, une image : Axe=valeur, Bouton, Objet.Methode ou Objet.Methode:Autre.
    public static void Ligne(string ligne)
    {
        var messages = new List<string>();
        foreach (var mot in ligne.Split(' ', StringSplitOptions.RemoveEmptyEntries)){
            var axe = mot.Split('=');
            if (axe.Length == 2){
                // An axis keeps its value on later lines until it is set again, since nothing
                // clears Input.axes. A value that is not a number makes float.Parse throw.
                Input.axes[axe[0]] = float.Parse(axe[1]);
            }
            else if (mot.Contains('.')){
                messages.Add(mot);
            }
            else{
                // A button lasts one frame, because Engine.Frame clears Input.pressed at its end.
                Input.pressed.Add(mot);
            }
        }
        // The messages are sent in the frame's physics step, after FixedUpdate and before Update.
        Image(() => messages.ForEach(Envoyer));
    }

    // Un clic, un évènement d'animation ou un contact, comme le moteur les envoie.
    static void Envoyer(string mot)
    {
        // For example, "Attack.OnTriggerEnter2D:Enemy" splits into the target Attack, the method
        // OnTriggerEnter2D and the other object Enemy.
        var parties = mot.Split('.', ':');
        var cible = GameObject.Find(parties[0]);
        var autre = parties.Length > 2 ? GameObject.Find(parties[2]) : null;
        // GameObject.Find skips inactive objects, so a message to or about one of them is refused.
        // Because && binds first, the second test only applies when a third part is given.
        if (cible == null || parties.Length > 2 && autre == null){
            Console.WriteLine(mot + ": not active in the scene");
            return;
        }
        // OnCollision methods get a Collision2D around the other object; all others get its
        // Collider2D. With no third part, the Collision2D wraps null and the collider argument is
        // null.
        cible.SendMessage(parties[1], parties[1].StartsWith("OnCollision") ? new Collision2D(autre) : autre?.GetComponent<Collider2D>());
    }

    static void Image(Action physique)
    {
        Engine.Frame(physique);
        // ToList lets entries be removed from vus while the loop goes over them.
        foreach (var objet in vus.Keys.Where(o => !Engine.objects.Contains(o)).ToList()){
            Console.WriteLine(objet.name + " destroyed");
            vus.Remove(objet);
        }
        foreach (var objet in Engine.objects){
            var etat = Etat(objet);
            if (!vus.TryGetValue(objet, out var avant) || avant != etat){
                Console.WriteLine(vus[objet] = etat);
            }
        }
    }

    static string Etat(GameObject objet)
    {
        var p = objet.transform.position;
        var r = objet.transform.eulerAngles;
        var etat = $"{objet.name} {(objet.activeInHierarchy ? "active" : "inactive")} position {Texte(p.x, p.y, p.z)} rotation {Texte(r.x, r.y, r.z)}";
        foreach (var composant in objet.components){
            etat += composant switch {
                SpriteRenderer s => " color " + Texte(s.color.r, s.color.g, s.color.b),
                Rigidbody2D c => " velocity " + Texte(c.velocity.x, c.velocity.y),
                Animator a => string.Concat(a.parameters.Select(x => $" {x.Key}={x.Value}")),
                AudioSource a => " volume " + a.volume,
                _ => ""
            };
        }
        return etat;
    }

    /// <summary>
    /// Values are rounded to two places. Adding 0 turns a rounded -0 into 0, so "-0" is never
    /// printed.
    /// </summary>
    static string Texte(params float[] valeurs) => "(" + string.Join(", ", valeurs.Select(v => Math.Round(v, 2) + 0)) + ")";
}
