/*
 * Builds the scenes the game scripts load by name and drives time, keys and contacts for a host.
 * Register puts builder methods into Scene.Builders, and Scene.Load clears the object list and
 * calls one of them. Wait, Tap and Hold advance the frame loop in fixed steps of Step. Touch
 * delivers a trigger contact as a message. Each builder creates its prefabs inactive, so searches
 * and the frame loop only reach their active clones.
 */
using UnityEngine;
using UnityEngine.UI;

// The host's part: lays out the scenes the scripts load by name, wired as the editor's scene files
// would wire them, and plays frames, key presses and contacts.
public static class Scenes
{
    /// <summary>
    /// Frame length in seconds. It is the same 0.02 s that Rigidbody2D.AddForce applies per call.
    /// </summary>
    public const float Step = 0.02f;

    public static void Register()
    {
        Scene.Builders["Menu"] = () => new GameObject("Menu").AddComponent<MenuScript>();
        Scene.Builders["Game"] = Game;
        Scene.Builders["Game2"] = Game2;
    }

    public static void Wait(float seconds)
    {
        // The frame count is seconds / Step, rounded to the nearest whole number: Wait(0.08f) runs
        // 4 frames and Wait(59.5f) runs 2975.
        for (var i = 0; i < System.Math.Round(seconds / Step); i++)
        {
            Scene.Frame(Step);
        }
    }

    /// <summary>
    /// The press is moved to "down" at the start of the next frame, so GetKeyDown is true in
    /// exactly one Update. Releasing after that frame keeps GetKey true for it as well.
    /// </summary>
    public static void Tap(KeyCode key)
    {
        Input.Press(key);
        Scene.Frame(Step);
        Input.Release(key);
    }

    // Holds a key down for some seconds, then lets it go for a frame.
    public static void Hold(KeyCode key, float seconds)
    {
        Input.Press(key);
        Wait(seconds);
        // The key is released before the last frame, so that frame sees GetKey false, with the
        // press already past its single "down" frame.
        Input.Release(key);
        Scene.Frame(Step);
    }

    // A contact as the physics engine reports it: to the object whose scripts react.
    public static void Touch(GameObject reacting, GameObject other)
    {
        // Reaches every MonoBehaviour on reacting that declares OnTriggerEnter2D. If other has no
        // Collider2D, null is passed.
        reacting.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
    }

    /// <summary>
    /// Cube Physics scene: a cube with a score label, four side objects tagged by their own names,
    /// an inactive wave prefab, two drums, Geral with coin prefabs and three labels, and a totem
    /// next to Totem1.
    /// </summary>
    static void Game()
    {
        var cube = new GameObject("Cube") { tag = "CuboFisica" };
        cube.AddComponent<Rigidbody2D>();
        cube.AddComponent<Collider2D>();
        cube.AddComponent<CuboFisica>().TextoScore = Label("Score", "0");
        foreach (var side in new[] { "LadoDireito", "LadoEsquerdo", "LadoCima", "LadoBaixo" })
        {
            new GameObject(side) { tag = side }.AddComponent<Collider2D>();
        }

        var wave = Prefab("Wave", null);
        wave.AddComponent<Collider2D>();
        wave.AddComponent<WaveScaler>().boomSom = wave.AddComponent<AudioSource>();
        for (var i = 0; i < 2; i++)
        {
            var drum = new GameObject("Tambor" + i).AddComponent<TamborScript>();
            // i = 0 puts drum 0 at x -8, and i = 1 puts drum 1 at x 8.
            drum.transform.position = new Vector3(i * 16 - 8, -4, 0);
            drum.Wave = wave;
            drum.BotaoNumero = i;
        }

        var geral = new GameObject("Geral").AddComponent<GeralScript>();
        geral.CubePhisics = cube;
        geral.MoedaOuro = Prefab("MoedaOuro", "MoedaOuro");
        geral.MoedaPrata = Prefab("MoedaPrata", "MoedaPrata");
        geral.MoedaOuro.AddComponent<Collider2D>();
        geral.MoedaPrata.AddComponent<Collider2D>();
        // Both fields share one empty array instance.
        geral.MoedasOuro = geral.MoedasPrata = new GameObject[0];
        geral.TempoT = Label("Tempo", "60.0s");
        geral.EndGame = Label("EndGame", "Game Over");
        geral.EndGameHigh = Label("EndGameHigh", "HighScore");
        // The end labels start disabled, so Show omits them until something enables them.
        geral.EndGame.enabled = geral.EndGameHigh.enabled = false;

        new GameObject("Totem1").transform.position = new Vector3(5, 0, 0);
        var totem = new GameObject("Totem").AddComponent<TotemFeq>();
        // The totem at x 7 starts 2 units from Totem1 at x 5.
        totem.transform.position = new Vector3(7, 0, 0);
        totem.TotemNum = 1;
    }

    /// <summary>
    /// Angry Gas scene: inactive wave and ball prefabs, a free cube at (8, 0, 0), and CaixadeSom
    /// wired to all of them plus two labels, a slider and ten map objects.
    /// </summary>
    static void Game2()
    {
        var wave = Prefab("Wave", null);
        wave.AddComponent<Collider2D>();
        wave.AddComponent<WaveScalerr>();
        var ball = Prefab("Bola", "Bola");
        ball.AddComponent<SpriteRenderer>();
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<PolygonCollider2D>();
        var bola = ball.AddComponent<BolaScript>();
        bola.ColliderBola = ball;
        bola.Wave = wave;

        var cube = new GameObject("Cube");
        cube.AddComponent<Rigidbody2D>();
        cube.transform.position = new Vector3(8, 0, 0);

        var caixa = new GameObject("CaixadeSom").AddComponent<CaixadeSomScript>();
        caixa.transform.position = new Vector3(-14, -3.5f, -1);
        caixa.Wave = wave;
        caixa.Bola = ball;
        caixa.Cube = cube;
        caixa.TextoFinal = Label("TextoFinal", "Next map soon");
        caixa.PotenciaT = Label("Potencia", "Potencia: 0.0");
        caixa.SliderAltura = new GameObject("Slider").AddComponent<Slider>();
        for (var i = 1; i <= 10; i++)
        {
            // Type.GetField(string) finds public fields only. If a Mapa field is missing it
            // returns null, and SetValue then throws NullReferenceException.
            typeof(CaixadeSomScript).GetField("Mapa" + i).SetValue(caixa, new GameObject("Mapa" + i));
        }
    }

    static GameObject Prefab(string name, string tag)
    {
        // A null tag is allowed. The prefab is switched off right after creation, so Find, tag
        // searches and the frame loop skip it.
        var prefab = new GameObject(name) { tag = tag };
        prefab.SetActive(false);
        return prefab;
    }

    static Text Label(string name, string words)
    {
        // Text derives from MonoBehaviour, so the label starts enabled.
        var label = new GameObject(name).AddComponent<Text>();
        label.text = words;
        return label;
    }
}
