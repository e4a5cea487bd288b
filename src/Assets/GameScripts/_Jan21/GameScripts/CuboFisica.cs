/*
 * Keeps the running score as the physics cube touches coins, shows it in a UI text, resets it on R
 * and moves the cube to a random spot when it falls off. Gold coins add 125 and silver coins add
 * 75. Each collected coin lowers the coin count kept in GeralScript and is destroyed. Score and
 * HighScore are static, so GeralScript can read HighScore when the round ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class CuboFisica : MonoBehaviour {

    public static int Score;
    public static int HighScore;
    public Text TextoScore;

    void OnTriggerEnter2D(Collider2D obj)
    {
        if (obj.CompareTag("MoedaOuro"))
        {
            Score += 125;
            // Lowers the count that GeralScript compares with MaxMoedas before it spawns another
            // pair of coins.
            GeralScript.QMoedas -= 1;
            TextoScore.text = Score.ToString();
            Destroy(obj.gameObject);
        }
        if (obj.CompareTag("MoedaPrata"))
        {
            Score += 75;
            GeralScript.QMoedas -= 1;
            TextoScore.text = Score.ToString();
            Destroy(obj.gameObject);
        }
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (Input.GetKeyDown(KeyCode.R))
        {
            Score = 0;
            TextoScore.text = Score.ToString();
        }

        // Below y = -10 the cube is moved to a random point with x in [-10, 10] and y in [-5, 5].
        if (transform.position.y < -10)
        {
            gameObject.GetComponent<Rigidbody2D>().MovePosition(new Vector2(Random.Range(-10f, 10f), Random.Range(-5f, 5f)));
        }

        // HighScore only ever rises, because R resets Score but not HighScore.
        if (Score > HighScore)
        {
            HighScore = Score;
        }
    }
}
