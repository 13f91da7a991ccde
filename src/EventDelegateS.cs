/// <summary>
/// Game-wide events: an item collected, with its points, and the game lost.
/// </summary>
public class EventDelegateS
{
	public static event System.Action<int> onItemCollected;
	public static event System.Action onGameLoss;

	public static void ItemCollected (int points)
	{
		if (onItemCollected != null)
			onItemCollected (points);
	}

	public static void GameLoss ()
	{
		if (onGameLoss != null)
			onGameLoss ();
	}
}
