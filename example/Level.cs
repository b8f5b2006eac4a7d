/*
 * Builds the level's objects in code and plays the level from one-line text commands. Load
 * installs Build as the host's build hook and loads the scene, which runs Build. It then plays one
 * frame so every behaviour's Start runs first. Run turns a command into input, contacts, messages
 * or frames, then reports Status. Build, Status and the tests reach objects only by name, so a
 * renamed object must be renamed in all of them.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the objects the level's scene would hold, wired as the Inspector would,
/// and plays frames from typed commands.
/// </summary>
public static class Level
{
    /// <summary>
    /// Foes go on this layer, and the attack mask is built from it: 1 &lt;&lt; 8 = 256, which
    /// OverlapCircleAll matches only against objects on layer 8.
    /// </summary>
    const int EnemyLayer = 8;

    public static void Load()
    {
        Host.Build = Build;
        SceneManager.LoadScene("Level");
        // The first frame starts the scripts before anything touches or is clicked.
        Host.Frame();
    }

    /// <summary>
    /// x becomes the local position before parenting, and the host's SetParent keeps local
    /// coordinates, so x is an offset from the parent. AttackPoint at 1 under the player at 1.5
    /// sits at world x 2.5, or 0.5 once the player's x scale is -1.
    /// </summary>
    static GameObject Make(string name, float x = 0f, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.localPosition = new Vector3(x, 0f, 0f);
        g.SetActive(active);
        if (parent != null)
        {
            g.transform.SetParent(parent.transform);
        }
        return g;
    }

    static GameObject Foe(string name, float x)
    {
        var g = Make(name, x);
        g.layer = EnemyLayer;
        g.AddComponent<BoxCollider2D>();
        return g;
    }

    static void Build()
    {
        var player = Make("Player", 1.5f);
        player.tag = "Player";
        player.AddComponent<BoxCollider2D>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<SpriteRenderer>();
        Make("Death", 0f, player, false);

        var controller = player.AddComponent<PlayerController>();
        controller.speed = 100f;
        controller.chat = Make("Chat", active: false);
        controller.chat_dialogue = controller.chat.AddComponent<Text>();
        controller.JumpSound = Make("JumpSound", active: false);
        controller.TalkSound = Make("TalkSound", active: false);

        var respawn = player.AddComponent<PlayerRespawn>();
        respawn.HealthBar = Make("HealthBar");
        // The hearts hang under HealthBar, so hiding the bar hides them too; Status counts the
        // hearts not destroyed, 3 at the start.
        respawn.hearts = new[] { Make("Heart1", 0f, respawn.HealthBar), Make("Heart2", 1f, respawn.HealthBar), Make("Heart3", 2f, respawn.HealthBar) };
        respawn.BlueEssence = Make("BlueEssence", active: false);
        respawn.transition = Make("Transition", active: false);
        respawn.HitSound = Make("HitSound", active: false);
        respawn.invincibilityDuration = 1f;

        var attack = player.AddComponent<PlayerAttack>();
        attack.animator = player.AddComponent<Animator>();
        attack.attackPoint = Make("AttackPoint", 1f, player).transform;
        attack.enemyLayers = 1 << EnemyLayer;
        attack.TailSound = Make("TailSound", active: false);

        var npc = Make("NPC", -2f);
        npc.tag = "NPC";
        npc.AddComponent<BoxCollider2D>();
        npc.AddComponent<NPC>().dialogos = new[] { "Hola, viajero.", "Cuidado con los soldados." };
        Make("Bubble", 0f, npc, false);

        Make("Sign", -4f).AddComponent<ObjetoInteractuable>().textos = new Textos { arrayTextos = new[] { "Bosque del norte.", "Peligro: soldados." } };
        var dialog = Make("DialogManager").AddComponent<DialogManager>();
        dialog.cartel = Make("Cartel", active: false);
        dialog.textoCartel = dialog.cartel.AddComponent<Text>();

        var soldier = Foe("Soldier", 2f).AddComponent<SoldierAttack>();
        // bullet is not public, so it is set by reflection; if that field is renamed, GetField
        // gives null and SetValue throws during the load.
        typeof(SoldierAttack).GetField("bullet", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(soldier, Make("Bullet", active: false));
        soldier.ShootSound = Make("ShootSound", active: false);
        soldier.blueessence = Make("SoldierEssence", 0f, soldier.gameObject, false);
        Foe("Sqwabble", 2.5f).AddComponent<Enemy>();
        var boss = Foe("SQ-03", 3f).AddComponent<SQ03Attack>();
        boss.transition = Make("BossTransition", active: false);

        var room = Make("Room");
        // Being a trigger makes touch and leave with Room send trigger messages carrying the other
        // collider instead of collision messages.
        room.AddComponent<BoxCollider2D>().isTrigger = true;
        var cameras = room.AddComponent<RoomManager>();
        cameras.virtualCam = Make("RoomCam", active: false);
        cameras.virtualCam2 = Make("NextRoomCam", active: false);

        var stopwatch = Make("Clock").AddComponent<Stopwatch>();
        stopwatch.timer = stopwatch.gameObject.AddComponent<Text>();

        var victory = Make("Music").AddComponent<VictoryFFVII>();
        victory.transition = boss.transition;
        victory.Music = victory.gameObject.AddComponent<AudioSource>();
        victory.Music.clip = new AudioClip { name = "Theme" };
        victory.Music.Play();
        victory.Victory = new AudioClip { name = "Victory" };

        // The player stands on the ground.
        var ground = Make("Ground");
        ground.tag = "Ground";
        ground.AddComponent<BoxCollider2D>();
        // Neither collider is a trigger, so both objects get OnCollisionEnter2D, inside the load
        // and before the first frame has run any Start.
        Host.Contact(player, ground, true);
    }

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("unknown name: " + name);

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame();
        }
    }

    /// <summary>
    /// Plays one command (right N, left N, key K, wait S, touch A B, leave A B, click A, send A
    /// METHOD) and returns the status line, or what was wrong with the command.
    /// </summary>
    public static string Run(string line)
    {
        // Repeated spaces are ignored; an empty line gives no words, so FirstOrDefault yields null
        // and the default branch replies.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w.FirstOrDefault())
            {
                case "right":
                case "left":
                    // Input is held for exactly N frames and then released, so the next command
                    // starts with none.
                    Host.Horizontal = w[0] == "right" ? 1f : -1f;
                    Frames(int.Parse(w[1]));
                    Host.Horizontal = 0f;
                    break;
                case "key":
                    // Names match ignoring case, so key space works; the key counts as pressed in
                    // that one frame only.
                    Host.Frame(Enum.Parse<KeyCode>(w[1], true));
                    break;
                case "wait":
                    // Seconds become whole frames of Step: wait 0.1 plays 5 frames and wait 1.1
                    // plays 55. Rounding keeps a ratio such as 0.3 / 0.02 at 15 even if floating
                    // point lands slightly below it, where a plain cast would give 14.
                    Frames((int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / Host.Step));
                    break;
                case "touch":
                case "leave":
                    Host.Contact(Find(w[1]), Find(w[2]), w[0] == "touch");
                    break;
                case "click":
                    // click and send deliver the message at once without playing a frame; send
                    // calls the named method with no argument.
                    Find(w[1]).SendMessage("OnMouseDown");
                    break;
                case "send":
                    Find(w[1]).SendMessage(w[2]);
                    break;
                default:
                    return "unknown command: " + line;
            }
        }
        catch (Exception e) when (e is ArgumentException or FormatException or IndexOutOfRangeException)
        {
            return e.Message;
        }
        return Status();
    }

    /// <summary>
    /// facing is left whenever the x scale is negative. hearts counts entries whose object still
    /// exists, so losing Heart3 gives 2. Panels show their text only while active in hierarchy,
    /// else closed.
    /// </summary>
    static string Status()
    {
        var player = Find("Player");
        var controller = player.GetComponent<PlayerController>();
        var v = player.GetComponent<Rigidbody2D>().velocity;
        // Cartel starts inactive, so this lookup relies on Find also returning inactive objects,
        // as the host's Find does.
        var cartel = Find("Cartel");
        return FormattableString.Invariant($"t={Time.time:0.00} x={player.transform.position.x:0.00} v=({v.x:0.00},{v.y:0.00}) facing={(player.transform.localScale.x < 0 ? "left" : "right")} grounded={controller.grounded}")
            + $" hearts={player.GetComponent<PlayerRespawn>().hearts.Count(h => h)} chat={(controller.chat.activeInHierarchy ? controller.chat_dialogue.text : "closed")}"
            + $" sign={(cartel.activeInHierarchy ? cartel.GetComponent<Text>().text : "closed")} timer={Find("Clock").GetComponent<Text>().text}"
            + $" camera={string.Join(",", new[] { "RoomCam", "NextRoomCam" }.Where(n => Find(n).activeInHierarchy))}"
            + $" music={Find("Music").GetComponent<AudioSource>().clip.name} standing={string.Join(",", new[] { "Soldier", "Sqwabble", "SQ-03" }.Where(n => GameObject.Find(n)))}";
    }
}
