/*
 * Keeps reusable GameObjects per prefab so that UI labels can be shown and hidden without being
 * recreated. Spawn goes through Init, which creates the pool for a new prefab along with a holder
 * object, and parents that holder under a scene panel chosen by the current pool type. Pool.Spawn
 * then pops an inactive object or creates a new one under that holder. A PoolMember component on
 * each created object points back to its pool, so Despawn can return the object to it; objects
 * without one are destroyed. Reset forgets all pools and the holder but leaves existing objects
 * alone.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public static class SimplePool
{
	private const int DEFAULT_POOL_SIZE = 3;
    /// <summary>
    /// Holds the holder most recently created by Init; each Pool copies it in its constructor, so
    /// Init must assign it before constructing the Pool.
    /// </summary>
    private static GameObject holder = null;
    public enum TypeOfPool
    {
        DamageNumber, TPLabel
    }

	private class Pool 
	{
		private Stack<GameObject> inactive; // 비접촉 개체 스택
		private GameObject prefab; // 프리팹 인용
		private GameObject myHolder;

		public Pool (GameObject prefab, int initialQty) 
		{
			this.prefab = prefab;
			myHolder = holder;
			inactive = new Stack<GameObject>(initialQty);
		}

		public GameObject Spawn() 
		{
			GameObject obj;
			if (this.inactive.Count == 0) 
			{
                // When the stack is empty, a new object is created from an asset path built from
                // the prefab's name rather than by cloning the prefab reference, so an asset with
                // that name must exist under this folder.
                obj = AssetObject.CreateGameObject("GUI/UI_Battle/Prefab/" + prefab.name + ".prefab");
                myHolder.name = prefab.name + " holder";
                obj.transform.parent = myHolder.transform;
                obj.AddComponent<PoolMember>().myPool = this;
			} 
			else 
			{
				obj = inactive.Pop();
				// A pooled object destroyed elsewhere compares equal to null in Unity. It is
				// dropped and the next entry tried; once the stack is empty, a new object is
				// created.
				if (obj == null)
				{
					return Spawn(); // recursive redo if GameObject was destroyed
				}
			}
			obj.SetActive (true);
			return obj;
		}

		public void Despawn(GameObject obj) 
		{
			// Despawning the same object twice pushes it twice, so two later Spawn calls can
			// return the same object.
			obj.SetActive (false);
			inactive.Push (obj); // recall/push object on stack
		}
	}


	class PoolMember : MonoBehaviour
	{
		public Pool myPool;
	}

	/// <summary>
	/// Keyed by prefab reference; a pool is created on the first use of each prefab and kept until
	/// Reset.
	/// </summary>
	private static Dictionary<GameObject, Pool> pools;
    /// <summary>
    /// Set by Preload and Spawn just before Init. Init reads it only when it creates a new pool, to
    /// choose the holder's parent panel.
    /// </summary>
    private static TypeOfPool typeOfPool;

	private static void Init (GameObject prefab = null, int qty = DEFAULT_POOL_SIZE) 
	{
		if (pools == null) 
		{
			pools = new Dictionary<GameObject, Pool>();
		}

		if (prefab != null && pools.ContainsKey(prefab) == false)
		{
            holder = new GameObject();
			pools[prefab] = new Pool(prefab, qty);

            switch (typeOfPool)
            {
                case TypeOfPool.DamageNumber:
                    // Prefabs whose names contain an R anywhere go under damageNumberPanelR. The
                    // named panel must exist and be active in the scene, because GameObject.Find
                    // returns null otherwise.
                    if (!prefab.name.Contains("R"))
                    {
                        holder.transform.parent = GameObject.Find("damageNumberPanel").transform;
                    }
                    else
                    {
                        holder.transform.parent = GameObject.Find("damageNumberPanelR").transform;
                    }
                    break;
                case TypeOfPool.TPLabel:
                    holder.transform.parent = GameObject.Find("TPLabelPositions").transform;
                break;
            }
		}
	}

    public static void Reset()
    {
        holder = null;
        pools = null;
    }

	public static void Preload(GameObject prefab, TypeOfPool poolType, int qty = 1) 
	{
		typeOfPool = poolType;
		Init (prefab, qty);

		// Spawns all qty objects first and only then despawns them, so new objects are created
		// once the stack runs dry. Spawning and despawning one at a time would keep reusing a
		// single object. Example: on a new pool, qty 3 creates three objects and leaves all three
		// inactive on its stack.
		GameObject[] obs = new GameObject[qty];
		for (int i=0; i<qty; i++) 
		{
			obs[i] = Spawn (prefab, poolType);
		}
		
		for (int i=0; i<qty; i++) 
		{
			Despawn (obs[i]);
		}
	}

    public static GameObject Spawn(GameObject prefab, TypeOfPool poolType)
    {
		typeOfPool = poolType;

        Init(prefab, DEFAULT_POOL_SIZE);
        return pools[prefab].Spawn();
    }

    public static void Despawn(GameObject obj)
    {
        PoolMember pm = obj.GetComponent<PoolMember>();
        if (pm == null)
        {
            GameObject.Destroy(obj);
        }
        else
        {
            pm.myPool.Despawn(obj);
        }
    }

}
