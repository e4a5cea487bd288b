/*
 * An expanding wave that pushes the physics cube. When it enters a trigger tagged as one of four
 * sides, it pushes the cube away from that side, with the direction rotated by angle and a random
 * strength, and plays a sound. Each frame it looks up the cube by tag and grows toward its
 * starting scale plus 1.75. It destroys itself after about 1.9 seconds, or at once on R.
 */
using UnityEngine;

public class WaveScaler : MonoBehaviour {
    public float Velocidade;
    public Vector3 TamanhoMax;
    public GameObject[] QuadradoColisao;
    public GameObject QColisaoOBJ;
    public Vector3 QColisaoOBJScale;
    public Vector3 ColidiuPos;
    public float TempoDel;
    public GameObject Totem;
    public Vector3 TotemScale;
    public float ForcaWave;
    public GameObject CubePhisics;
    public float angle;
    public AudioSource boomSom;

    void OnTriggerEnter2D(Collider2D obj)
    {
         if (obj.CompareTag("LadoDireito"))
         {
             
             // A right-side hit pushes left. The direction is rotated by angle degrees about z, so
             // with angle = 90, (-1, 0) becomes (0, -1).
             var dir = Quaternion.AngleAxis(angle, Vector3.forward) * Vector2.left;

             CubePhisics.GetComponent<Rigidbody2D>().AddForce(dir * ForcaWave);

            boomSom.Play();
         }
         if (obj.CompareTag("LadoEsquerdo"))
         {

             var dir = Quaternion.AngleAxis(angle, Vector3.forward) * Vector2.right;
             CubePhisics.GetComponent<Rigidbody2D>().AddForce(dir * ForcaWave);
            boomSom.Play();
         }
         if (obj.CompareTag("LadoCima"))
         { 
             var dir = Quaternion.AngleAxis(angle, Vector3.forward) * Vector2.down;
             CubePhisics.GetComponent<Rigidbody2D>().AddForce(dir * ForcaWave);
            boomSom.Play();
         }
         if (obj.CompareTag("LadoBaixo"))
         {
             var dir = Quaternion.AngleAxis(angle, Vector3.forward) * Vector2.up;
             CubePhisics.GetComponent<Rigidbody2D>().AddForce(dir * ForcaWave);
             boomSom.Play();
         }
    }

    void OnTriggerExit2D(Collider2D obj)
    {
        Debug.Log("Saiu de Colisao");
    }

    void Start()
    {
        // Each wave gets its own push strength, between 300 and 1000.
        ForcaWave = Random.Range(300f, 1000f);
        Velocidade = 1f;
        TamanhoMax.x = transform.localScale.x + 1.75f;
        TamanhoMax.y = transform.localScale.y + 1.75f;
        TamanhoMax.z = 0;
        TempoDel = 2f;
    }

    void Update()
    {

        if (Input.GetKeyDown(KeyCode.R))
        {
            Destroy(this.gameObject);
        }

        // The cube is looked up every frame; if no object has this tag, the force calls in the
        // trigger handler have nothing to act on.
        CubePhisics = GameObject.FindGameObjectWithTag("CuboFisica");

        // QColisaoOBJ is destroyed once its stored scale reaches TotemScale in both x and y.
        if ((QColisaoOBJScale.x >= TotemScale.x) && (QColisaoOBJScale.y >= TotemScale.y))
        {
            Destroy(QColisaoOBJ);
        }

        QuadradoColisao = GameObject.FindGameObjectsWithTag("QColisao");

        TempoDel -= (1 * Time.deltaTime);

        // Lerp with a per-frame factor of deltaTime closes part of the gap each frame, so the
        // scale approaches TamanhoMax but never quite reaches it.
        transform.localScale = Vector3.Lerp(transform.localScale, TamanhoMax, Velocidade * Time.deltaTime);
        transform.position = new Vector3(transform.position.x, transform.position.y, -1);

        // TempoDel starts at 2 and the wave is destroyed at 0.1, so it lives about 1.9 seconds.
        if (TempoDel <= 0.1f)
        {
            Destroy(this.gameObject);
        }
    }
}
