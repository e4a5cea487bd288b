/*
 * Every frame turns this object toward a scene object named "Totem" followed by TotemNum, then
 * moves it along its local x axis at a random speed of 2 to 5 units per second chosen at start.
 */
using UnityEngine;

public class TotemFeq : MonoBehaviour {
    public GameObject TotemORIG;
    public int TotemNum;
    public float Velocidade;


    void Start()
    {
        Velocidade = Random.Range(2f, 5f);
        // An object with this exact name must exist when Start runs, because Update uses its
        // transform every frame.
        TotemORIG = GameObject.Find("Totem" + TotemNum.ToString());
    }

	// Update is called once per frame
	void Update () {

        transform.LookAt(TotemORIG.transform);
        transform.Translate((Velocidade * Time.deltaTime), 0f, 0f);
    }
}
