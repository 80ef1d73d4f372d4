using System.Collections.Generic;
using UnityEngine;
using Qarth;
namespace SydaTia.Game
{
	/// <summary>
	/// Caches handlers by class name and creates each one on first request.
	/// </summary>
	public class HandlerMgr : TSingleton<HandlerMgr>
	{
		Dictionary<string, IBaseHandler> m_DicHandler;

		public override void OnSingletonInit()
		{
			base.OnSingletonInit();
			m_DicHandler = new Dictionary<string, IBaseHandler>();
		}

		public IBaseHandler GetHandlerByName(string className)
		{
			IBaseHandler handler = null;
			m_DicHandler.TryGetValue(className, out handler);
			// A null result from CreateHandler is stored too, and the next call tries again.
			if (handler == null)
			{
				handler = GameExtensions.CreateHandler<IBaseHandler>(className);
				m_DicHandler[className] = handler;
			}
			return handler;
		}

	}
}
