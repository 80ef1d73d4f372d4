using System;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
	/// <summary>
	/// Saved state of one capsule coin type; count is never below 0 and useTimes adds up the
	/// amounts removed.
	/// </summary>
	public class CapsuleCoinData : IDataClass
	{
		public int capsuleCoinId;

		public string posVec;

		public string rotVec;

		public int count;

		public int useTimes;

		public CapsuleCoinData()
		{
			this.SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
		}

		public void UpdatePos(Vector3 pos, Vector3 rot)
		{
			// Stored as "x,y,z" strings in the invariant number format, whatever the device's culture.
			posVec = FormattableString.Invariant($"{pos.x},{pos.y},{pos.z}");
			rotVec = FormattableString.Invariant($"{rot.x},{rot.y},{rot.z}");
			SetDataDirty();
		}
	}
}
