using UnityEngine;
using UnityEngine.UI;

public class MenuScript : MonoBehaviour {

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Scene names must match the scenes "Game" and "Game2" exactly.
    /// </summary>
    public void CubePhysicsGo()
    {
        Application.LoadLevel("Game");
    }

    public void AngryGasGo()
    {
        Application.LoadLevel("Game2");
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
