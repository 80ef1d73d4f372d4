// Stands in for Qarth's ResLoader, ResHolder, SpritesHandler, GameObjectPoolMgr, GameObjectPool and UIPoolStrategy.
using System.Collections.Generic;
using UnityEngine;

namespace Qarth
{
	/// <summary>Loads assets of the asset list through Resources.Load.</summary>
	public class ResLoader
	{
		private List<string> m_ToLoad = new List<string>();

		public static ResLoader Allocate(string name = null)
		{
			return new ResLoader();
		}

		internal void Add2Load(string name)
		{
			m_ToLoad.Add(name);
		}

		/// <summary>Loads every asset added with Add2Load.</summary>
		public void LoadSync()
		{
			foreach (string name in m_ToLoad)
			{
				LoadSync(name);
			}
		}

		public Object LoadSync(string name)
		{
			Object asset = Resources.Load(name);
			if (asset == null)
			{
				Log.w("ResLoader: no asset named " + name);
			}
			return asset;
		}
	}

	/// <summary>Keeps a loader for assets that stay loaded for the whole game.</summary>
	public class ResHolder : TSingleton<ResHolder>
	{
		private ResLoader m_Loader = ResLoader.Allocate("ResHolder");

		public ResLoader loader
		{
			get { return m_Loader; }
		}

		public void AddRes(string name)
		{
			m_Loader.Add2Load(name);
		}
	}

	/// <summary>Holder of the game's sprites (the game only creates it).</summary>
	public class SpritesHandler
	{
	}

	/// <summary>Marks a pool of UI objects.</summary>
	public class UIPoolStrategy : TSingleton<UIPoolStrategy>
	{
	}

	/// <summary>Copies of one prefab, reused: Allocate gives an active copy named after the pool, Recycle puts it back.</summary>
	public class GameObjectPool
	{
		private string m_Name;
		private GameObject m_Prefab;
		private int m_MaxCount;
		private Transform m_Root;
		private Stack<GameObject> m_Cache = new Stack<GameObject>();

		internal GameObjectPool(string name, GameObject prefab, int maxCount, int initCount, Transform root)
		{
			m_Name = name;
			m_Prefab = prefab;
			m_MaxCount = maxCount;
			m_Root = root;
			for (int i = 0; i < initCount; i++)
			{
				Recycle(Create());
			}
		}

		public GameObject Allocate()
		{
			GameObject obj = null;
			while (obj == null && m_Cache.Count > 0)
			{
				obj = m_Cache.Pop();
			}
			if (obj == null)
			{
				obj = Create();
			}
			obj.SetActive(true);
			return obj;
		}

		public void Recycle(GameObject obj)
		{
			if (obj == null || m_Cache.Contains(obj))
			{
				return;
			}
			if (m_MaxCount > 0 && m_Cache.Count >= m_MaxCount)
			{
				Object.Destroy(obj);
				return;
			}
			obj.SetActive(false);
			obj.transform.SetParent(m_Root);
			m_Cache.Push(obj);
		}

		private GameObject Create()
		{
			GameObject obj = Object.Instantiate(m_Prefab);
			obj.name = m_Name;
			obj.transform.SetParent(m_Root);
			return obj;
		}
	}

	/// <summary>Pools by name; an object is recycled to the pool of its name.</summary>
	public class GameObjectPoolMgr : TMonoSingleton<GameObjectPoolMgr>
	{
		private Dictionary<string, GameObjectPool> m_Pools = new Dictionary<string, GameObjectPool>();

		public void AddPool(string poolName, GameObject prefab, int maxCount, int initCount)
		{
			if (!m_Pools.ContainsKey(poolName))
			{
				CreatePool(poolName, prefab, maxCount, initCount);
			}
		}

		public GameObjectPool CreatePool(string poolName, GameObject prefab, int maxCount, int initCount, UIPoolStrategy strategy = null)
		{
			if (prefab == null)
			{
				Log.e("GameObjectPoolMgr: no prefab for pool " + poolName);
				return null;
			}
			GameObjectPool pool = new GameObjectPool(poolName, prefab, maxCount, initCount, transform);
			m_Pools[poolName] = pool;
			return pool;
		}

		public GameObject Allocate(string poolName)
		{
			GameObjectPool pool;
			if (!m_Pools.TryGetValue(poolName, out pool))
			{
				Log.w("GameObjectPoolMgr: no pool named " + poolName);
				return null;
			}
			return pool.Allocate();
		}

		public void Recycle(GameObject obj)
		{
			GameObjectPool pool;
			if (obj == null)
			{
				return;
			}
			if (m_Pools.TryGetValue(obj.name, out pool))
			{
				pool.Recycle(obj);
			}
			else
			{
				Object.Destroy(obj);
			}
		}
	}
}
