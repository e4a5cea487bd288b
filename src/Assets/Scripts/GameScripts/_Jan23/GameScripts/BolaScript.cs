/*
 * Acts as a delayed second blast. Once CaixadeSomScript.PodeAtacar turns false after the player's
 * wave, it counts down 2.5 seconds and then spawns a smaller WaveScalerr at its current position
 * with a force of 750. After that it hides its sprite and turns off its collider. The podeExplodir
 * flag keeps the blast to one per ball.
 */
using UnityEngine;

public class BolaScript : MonoBehaviour
{
    public float ForcaWave;
    public GameObject Wave;
    public GameObject WaveNaTela;
    public float tempoExplodir;
    public Vector3 posInicial;
    public bool podeExplodir;
    public GameObject ColliderBola;

    void Start()
    {
        ForcaWave = 750f;
        tempoExplodir = 2.5f;
        podeExplodir = true;
    }

    void Update()
    {

        // Despite its name, posInicial holds the position in the current frame, so the blast
        // follows the ball as it moves.
        posInicial = transform.position;

        if (CaixadeSomScript.PodeAtacar == false)
        {
            tempoExplodir -= (1 * Time.deltaTime);
            if ((tempoExplodir <= 0.0f) && (podeExplodir))
            {
                // The fields are set right after Instantiate, before the new wave's Start runs and
                // reads AddScale into ScaleMax.
                WaveNaTela = Instantiate(Wave, posInicial, Quaternion.Euler(0, 0, 0)) as GameObject;
                WaveNaTela.GetComponent<WaveScalerr>().ForcaWaveOBJ = ForcaWave;
                WaveNaTela.GetComponent<WaveScalerr>().AddScale = 0.4f;
                WaveNaTela.GetComponent<WaveScalerr>().Velocidade = 0.15f;
                gameObject.GetComponent<SpriteRenderer>().enabled = false;
                ColliderBola.GetComponent<PolygonCollider2D>().enabled = false;
                podeExplodir = false;
                // The timer is reset, but podeExplodir stays false, so this ball never blasts
                // again; RedefenirGeral replaces the ball with a new one.
                tempoExplodir = 2.5f;
            }
        }
    }
}
