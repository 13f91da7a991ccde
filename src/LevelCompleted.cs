using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace QualatraLevelCompleted
{
	/// <summary>
	/// The result screen: won or lost, the score and the stars. Its Restart button plays the level
	/// again with the same items.
	/// </summary>
	public class LevelCompleted : MonoBehaviour
	{
		public static bool success;
		public static int score;
		public static int stars;
		public Text ResultText;

		void Start ()
		{
			ResultText.text = (success ? "Level completed" : "Level failed") + ", score " + score + ", stars " + stars;
			print (ResultText.text);
		}

		public void Restart ()
		{
			PreviosSpawnItems.isRestarted = true;
			SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
		}
	}
}
