using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Adds up the points of the collected items and shows them. In the level-based run it starts the
/// chosen level.
/// </summary>
public class GUIEvents : MonoBehaviour
{
	public static GUIEvents instance;
	public int totalPoints;
	public Text PointsText;

	void Awake ()
	{
		instance = this;
	}

	void OnEnable ()
	{
		EventDelegateS.onItemCollected += ItemCollected;
	}

	void OnDisable ()
	{
		EventDelegateS.onItemCollected -= ItemCollected;
	}

	void Start ()
	{
		if (StageSpawner.Instance && StageSpawner.Instance.isLevelBase) {
			StageSpawner.Instance.LoadLevelBase (PlayerPrefs.GetInt ("Level", 1));
		}
	}

	void ItemCollected (int points)
	{
		totalPoints += points;
		PointsText.text = totalPoints.ToString ();
	}
}
