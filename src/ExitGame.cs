/*
 * Backs a quit prompt: Yes quits the application, No destroys the prompt, and ShowMoreGame shows
 * the more-games view and then destroys the prompt.
 */
using UnityEngine;
public class ExitGame : MonoBehaviour {
	void Start () {
	}
	public void Yes()
	{
		Application.Quit ();
		Debug.Log ("Application.Quit ();");
	}
	
	public void No()
	{
		Destroy(gameObject);
	}

	public void ShowMoreGame()
	{
		ZenmerexGames.Common.Singleton<MoreGamesManager>.GetInstance().Show();
		Destroy(this.gameObject);
	}
}
