/*
 * Saved state for one coin: a type value that Updrate raises by one, and the transform's pose as
 * text. Each change marks the shared player data dirty.
 */
using System;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
	public class CoinData : IDataClass
	{
		public int type;

		public string posVec;

		public string rotVec;

		public CoinData()
		{
			this.SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
		}

		public void Updrate()
		{
			type++;
			SetDataDirty();
		}

		public void UpdatePos(Transform trans)
		{
			// Four decimals in the invariant culture, so x of 1.5 is written "1.5000".
			posVec = FormattableString.Invariant($"{trans.position.x:f4},{trans.position.y:f4},{trans.position.z:f4}");
			rotVec = FormattableString.Invariant($"{trans.eulerAngles.x:f4},{trans.eulerAngles.y:f4},{trans.eulerAngles.z:f4}");
			SetDataDirty();
		}
	}
}
