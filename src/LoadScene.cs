using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// The name must match a scene added to the build settings.
	/// </summary>
	public void OnclickButton (string name)
	{
		SceneManager.LoadScene (name);
	}
}
