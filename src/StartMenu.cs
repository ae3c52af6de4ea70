/*
 * Shows a start menu and hands control to the player when the game starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartMenu : MonoBehaviour
{
	public static StartMenu Instance;
	public GameObject MenuCamera, Control;
	public Control Player;
	public bool MenuB;
	public Texture StartT;
	public GameObject GUI;
	private void Awake()
	{
	    Instance = this;
    }

    void Start ()
	{
		MenuB = true;
		gameObject.SetActive(true);
		GUI.SetActive(true);
	}
	
	/// <summary>
	/// Resets the player through Init before hiding the menu and this object.
	/// </summary>
	public void StartGame ()
	{
		Player.Init ();
		GUI.SetActive(false);
		gameObject.SetActive(false);
		MenuB = false;
	}


}
