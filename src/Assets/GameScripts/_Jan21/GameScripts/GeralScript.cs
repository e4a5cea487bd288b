/*
 * Runs a 60-second coin round. Every 2.9 seconds it spawns a gold and silver pair while the shared
 * coin count is under the cap, and each frame it counts the time down on screen. At zero it stops
 * the drum input through TamborScript.PodeClicar and shows the end texts with
 * CuboFisica.HighScore. On R it restarts the timer, clears the coins and moves the cube, and on
 * Escape it loads the menu. QMoedas is shared with CuboFisica, which lowers it as coins are
 * collected.
 */
using UnityEngine;
using UnityEngine.UI;

public class GeralScript : MonoBehaviour {

    public GameObject CubePhisics;
    public GameObject MoedaOuro;
    public GameObject MoedaPrata;
    public GameObject[] MoedasOuro;
    public GameObject[] MoedasPrata;
    public float TempoIntervalo;
    public float Tempo;
    public Text TempoT;
    public static int MaxMoedas;
    public static int QMoedas;

    public Text EndGame;
    public Text EndGameHigh;

    void Start()
    {
        Debug.ClearDeveloperConsole();
        CubePhisics.transform.position = new Vector3(Random.Range(-10f, 10f), Random.Range(-5f, 5f), 0);
        TempoIntervalo = 3;
        MaxMoedas = 25;
        QMoedas = 0;
        Tempo = 60;
        Instantiate(MoedaOuro, new Vector3(Random.Range(-15f, 15f) , Random.Range(-7f, 7f), 0), Quaternion.Euler(0, 0, 0));
        Instantiate(MoedaPrata, new Vector3(Random.Range(-15f, 15f), Random.Range(-7f, 7f), 0), Quaternion.Euler(0, 0, 0));
    }

    void Update()
    {
        
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("Menu");
        }

        // The arrays still hold the coins found by tag on the previous frame, because they are
        // refilled further down this method.
        if (Input.GetKeyDown(KeyCode.R))
        {
            Tempo = 60;
            TempoT.text = Tempo.ToString("F1") + "s";

            for (var i = 0; i < MoedasOuro.Length; i++)
            {
                Destroy(MoedasOuro[i]);
            }
            for (var i = 0; i < MoedasPrata.Length; i++)
            {
                Destroy(MoedasPrata[i]);
            }
            QMoedas = 0;
        }

        // The coin arrays are looked up by tag every frame so that the next R press can destroy
        // whatever coins are present.
        MoedasOuro = GameObject.FindGameObjectsWithTag("MoedaOuro");
        MoedasPrata = GameObject.FindGameObjectsWithTag("MoedaPrata");

        Tempo -= (1 * Time.deltaTime);
        TempoT.text = Tempo.ToString("F1") + "s";
        // Once time runs out this block runs every frame until R sets Tempo back to 60. Because
        // that happens earlier in the same frame, the round restarts without passing through here
        // again.
        if (Tempo <= 0)
        {
            Tempo = 0;
            TempoT.text = Tempo.ToString("F1") + "s";
            TamborScript.PodeClicar = false;
            EndGame.enabled = true;
            EndGameHigh.text = "HighScore: " + CuboFisica.HighScore.ToString();
            EndGameHigh.enabled = true;
        }

        TempoIntervalo -= (1 * Time.deltaTime);

        // Checked after the countdown, so the end texts hidden here are not re-enabled on the
        // frame R is pressed.
        if (Input.GetKeyDown(KeyCode.R))
        {
            EndGame.enabled = false;
            EndGameHigh.enabled = false;
            CubePhisics.GetComponent<Rigidbody2D>().MovePosition(new Vector2(Random.Range(-10f, 10f), Random.Range(-5f, 5f)));
        }

        // The interval restarts at 3 and fires at 0.1, so a pair of coins spawns about every 2.9
        // seconds.
        if (TempoIntervalo <= 0.1f)
        {
            TempoIntervalo = 3;
            // The cap is checked before adding 2, so the count can pass it: at 24, 24 < 25 allows
            // a spawn and the count becomes 26.
            if (QMoedas < MaxMoedas)
            {
                QMoedas += 2;
                Instantiate(MoedaOuro, new Vector3(Random.Range(-15f, 15f), Random.Range(-7f, 7f), 0), Quaternion.Euler(0, 0, 0));
                Instantiate(MoedaPrata, new Vector3(Random.Range(-15f, 15f), Random.Range(-7f, 7f), 0), Quaternion.Euler(0, 0, 0));
            }
        }
    }
}
