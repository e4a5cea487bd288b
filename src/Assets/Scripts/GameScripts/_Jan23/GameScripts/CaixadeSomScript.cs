/*
 * Drives the second game. Holding Space charges wave power, capped at 3500, and releasing it above
 * 500 launches a WaveScalerr carrying that power and an upward force set by the slider; the wave
 * pushes the ball. When Cube falls to y ≤ -3.5, a 5-second timer moves play from the active map to
 * the next of ten, then puts the cube and ball back. The static PodeAtacar flag stops charging
 * after a launch and starts BolaScript's countdown, and RedefenirGeral sets it back to true.
 */
using UnityEngine;
using UnityEngine.UI;

public class CaixadeSomScript : MonoBehaviour {
    public float ForcaWave;
    public GameObject Wave;
    public GameObject WaveNaTela;
    public Vector3 posInicial;
    public Text TextoFinal;
    public GameObject Cube;
    public Vector3 posInicialCube;
    public static bool PodeAtacar;
    public GameObject Bola;
    public GameObject BolaNaTela;
    public Vector3 posInicialBola;
    public GameObject ColliderBola;
    public Text PotenciaT;
    public float MaxPotencia;
    public float TempoTrocaMapa;
    public Slider SliderAltura;
    public float AlturaForca;
    public GameObject Mapa1;
    public GameObject Mapa2;
    public GameObject Mapa3;
    public GameObject Mapa4;
    public GameObject Mapa5;
    public GameObject Mapa6;
    public GameObject Mapa7;
    public GameObject Mapa8;
    public GameObject Mapa9;
    public GameObject Mapa10;


    // Use this for initialization
    void Start () {
        posInicial = transform.position;
        posInicialCube = Cube.transform.position;
        // The ball always spawns at this fixed point, both here and in RedefenirGeral.
        posInicialBola = new Vector3(-11.53f , -3.52f, -1);
        BolaNaTela = Instantiate(Bola, posInicialBola, Quaternion.Euler(0, 0, 0)) as GameObject;
        TextoFinal.enabled = false;
        PodeAtacar = true;
        MaxPotencia = 3500f;

        // Only Mapa1 starts active. The chain in Update expects exactly one active map and moves
        // forward by one map each time the timer runs out.
        Mapa1.SetActive(true);
        Mapa2.SetActive(false);
        Mapa3.SetActive(false);
        Mapa4.SetActive(false);
        Mapa5.SetActive(false);
        Mapa6.SetActive(false);
        Mapa7.SetActive(false);
        Mapa8.SetActive(false);
        Mapa9.SetActive(false);
        Mapa10.SetActive(false);
        TempoTrocaMapa = 5f;
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("Menu");
        }

        // The slider value times 10 becomes the wave's upward force; a value of 0.5 gives 5.
        AlturaForca = SliderAltura.value * 10;

        // The timer runs only while the cube is at or below -3.5. If the cube rises again, the
        // timer keeps the time already counted down.
        if (Cube.transform.position.y <= -3.5f)
        {
            TextoFinal.enabled = true;
            TempoTrocaMapa -= 1 * Time.deltaTime;

            if (TempoTrocaMapa <= 0)
            {
                // Maps are checked from the last down to the first, so only the highest active map
                // moves forward. On Mapa10 the message is set again every frame because the timer
                // stays at or below zero.
                if (Mapa10.activeSelf)
                {
                    TextoFinal.text = "Congratulations ! Press 'ESC' To Back Menu !";
                }
                else if (Mapa9.activeSelf)
                {
                    Mapa9.SetActive(false);
                    Mapa10.SetActive(true);
                    // Moving the cube back up makes the fall check above false, so the next map
                    // does not advance at once.
                    RedefenirCubo();
                    RedefenirGeral();
                }
                else if (Mapa8.activeSelf)
                {
                    Mapa8.SetActive(false);
                    Mapa9.SetActive(true);
                    RedefenirCubo();
                    RedefenirGeral();
                }
                else if (Mapa7.activeSelf)
                {
                    Mapa7.SetActive(false);
                    Mapa8.SetActive(true);
                    RedefenirCubo();
                    RedefenirGeral();
                }
                else if (Mapa6.activeSelf)
                {
                    Mapa6.SetActive(false);
                    Mapa7.SetActive(true);
                    RedefenirCubo();
                    RedefenirGeral();
                }
                else if (Mapa5.activeSelf)
                {
                    Mapa5.SetActive(false);
                    Mapa6.SetActive(true);
                    RedefenirCubo();
                    RedefenirGeral();
                }
                else if (Mapa4.activeSelf)
                {
                    Mapa4.SetActive(false);
                    Mapa5.SetActive(true);
                    RedefenirCubo();
                    RedefenirGeral();
                }
                else if (Mapa3.activeSelf)
                {
                    Mapa3.SetActive(false);
                    Mapa4.SetActive(true);
                    RedefenirCubo();
                    RedefenirGeral();
                }
                else if (Mapa2.activeSelf)
                {
                    Mapa2.SetActive(false);
                    Mapa3.SetActive(true);
                    RedefenirCubo();
                    RedefenirGeral();
                }
                else if (Mapa1.activeSelf)
                {
                    Mapa1.SetActive(false);
                    Mapa2.SetActive(true);
                    RedefenirCubo();
                    RedefenirGeral();
                }
            }
        }

        // R brings back the ball and the attack flag, but leaves the cube and the current map as
        // they are.
        if (Input.GetKeyDown(KeyCode.R))
        {
            RedefenirGeral();
        }


        // Power rises by 500 per second, so charging from 0 to the cap of 3500 takes 7 seconds.
        if (Input.GetKey(KeyCode.Space) && PodeAtacar)
        {
            ForcaWave += 500 * Time.deltaTime;

            if (ForcaWave > MaxPotencia)
            {
                ForcaWave = MaxPotencia;
            }
            PotenciaT.text = "Potencia: " + ForcaWave.ToString("F1");
        }

        // A release launches only above 500, which takes just over a second of holding from zero.
        // A shorter tap leaves the charge in place; for example, 0.6 seconds leaves 300, which
        // carries over to the next hold.
        if (Input.GetKey(KeyCode.Space) == false && ForcaWave > 500f)
        {
            PodeAtacar = false;
            WaveNaTela = Instantiate(Wave, posInicial, Quaternion.Euler(0, 0, 0)) as GameObject;
            WaveNaTela.GetComponent<WaveScalerr>().ForcaWaveOBJ = ForcaWave;
            WaveNaTela.GetComponent<WaveScalerr>().AddScale = 1.75f;
            WaveNaTela.GetComponent<WaveScalerr>().Velocidade = 1.3f;
            WaveNaTela.GetComponent<WaveScalerr>().AlturaForcaOBJ = AlturaForca;
            // Zeroing the power, together with PodeAtacar being false, stops another launch until
            // RedefenirGeral runs.
            ForcaWave = 0;
        }
	}

    public void RedefenirGeral()
    {
        PotenciaT.text = "Potencia: " + ForcaWave.ToString("F1");
        TempoTrocaMapa = 5f;
        TextoFinal.enabled = false;
        // The old ball, whether it has blasted or not, is destroyed and replaced at the start
        // point.
        Destroy(BolaNaTela);
        BolaNaTela = Instantiate(Bola, posInicialBola, Quaternion.Euler(0, 0, 0)) as GameObject;
        PodeAtacar = true;
    }

    public void RedefenirCubo()
    {
        Cube.transform.position = posInicialCube;
        Cube.GetComponent<Rigidbody2D>().isKinematic = true;
        Cube.GetComponent<Rigidbody2D>().isKinematic = false;
    }
}
