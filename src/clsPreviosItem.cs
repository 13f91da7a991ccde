namespace AntiLagForAllEffects
{
	/// <summary>
	/// One item spawned on a level block: which block, which spawn point, which of its items.
	/// </summary>
	[System.Serializable]
	public class clsPreviosItem
	{
		public int BlockIndex;
		public int SpawnPointIndex;
		public int ItemIndex;
	}
}
