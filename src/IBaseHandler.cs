namespace SydaTia.Game
{
	/// <summary>
	/// A reward handler named in a table row (see BossHandler.cs). force adds to the stored counts
	/// or tokens directly, as a purchase does; otherwise the reward is spawned into the machine.
	/// </summary>
	public interface IBaseHandler
	{
		void Handler(int amount, bool force = true);
	}
}
