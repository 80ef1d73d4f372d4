/*
 * Saved prop record (ids, suit position, count) that reports its changes to the player data dirty
 * recorder.
 */
using Qarth;


namespace SydaTia.Game
{
	public class PropData : IDataClass
	{

		public int propId;

		public int suitId;

		public int suitPos;

		public int count;

		public PropData()
		{
			SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
		}

	}
}
