/*
 * An expanding trigger wave for the second game. When a body tagged "Bola" enters, it pushes that
 * body right with ForcaWaveOBJ and up with AlturaForcaOBJ. It grows toward its starting scale plus
 * AddScale and destroys itself after 2 seconds. The objects that create it set these public fields
 * right after Instantiate.
 */
using UnityEngine;

public class WaveScalerr : MonoBehaviour {

    public float ForcaWaveOBJ;
    public Vector3 ScaleMax;
    public float Velocidade;
    public float TempoDel;
    public float AddScale;
    public float AlturaForcaOBJ;

    void OnTriggerEnter2D(Collider2D obj)
    {
        if (obj.CompareTag("Bola"))
        {
            // Two separate pushes: the launch power acts sideways and the slider force acts
            // straight up.
            obj.GetComponent<Rigidbody2D>().AddForce((Vector2.right) * ForcaWaveOBJ);
            obj.GetComponent<Rigidbody2D>().AddForce((Vector2.up) * AlturaForcaOBJ);
        }
    }

    void Start()
    {
        Velocidade = 1.3f;
        TempoDel = 2f;
        // ScaleMax.z is never set, and the Vector2 Lerp result becomes a Vector3 with z = 0, so
        // localScale.z becomes 0.
        ScaleMax.x = transform.localScale.x + AddScale;
        ScaleMax.y = transform.localScale.y + AddScale;
    }

    void Update()
    {
        TempoDel -= 1 * Time.deltaTime;
        // Each frame closes part of the gap to ScaleMax, in proportion to Velocidade and
        // deltaTime.
        transform.localScale = Vector2.Lerp(transform.localScale, ScaleMax, Velocidade * Time.deltaTime);

        if (TempoDel <= 0)
        {
            TempoDel = 2f;
            Destroy(this.gameObject);
        }
    }
}
