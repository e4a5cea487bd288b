/*
 * Spawns a Wave prefab at this object's position when the set mouse button or Space is pressed,
 * but only while the static PodeClicar flag is true. GeralScript clears the flag when time runs
 * out, and R sets it again.
 */
using UnityEngine;

public class TamborScript : MonoBehaviour {
    public GameObject Wave;
    public int BotaoNumero;
    public static bool PodeClicar;

    void Start()
    {
        PodeClicar = true;
    }

	// Update is called once per frame
	void Update () {

        if (Input.GetKeyDown(KeyCode.R))
        {
            PodeClicar = true;
        }


        if (PodeClicar)
        {
            // BotaoNumero is the button index passed to GetMouseButtonDown, so 0 is the left
            // button, 1 the right and 2 the middle.
            if ((Input.GetMouseButtonDown(BotaoNumero)) || (Input.GetKeyDown(KeyCode.Space)))
            {
                Instantiate(Wave, transform.position, Quaternion.Euler(0, 0, 0));
            }
        }
    }
}
