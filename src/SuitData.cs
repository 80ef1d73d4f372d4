/*
 * Saved suit record (id and count) that reports its changes to the player data dirty recorder.
 */
using Qarth;


namespace SydaTia.Game
{
	public class SuitData : IDataClass
	{

		public int suitId;
		public int count;

		public SuitData()
		{
			SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
		}

	}
}
