/*
 * Keeps a fixed array of inactive copies of one prefab and hands out the first inactive copy,
 * activating it before returning it.
 */
using UnityEngine;

public class Pool : MonoBehaviour
{
	private GameObject[] ObjectPool;
	private GameObject  ObjectToPool;
	public void CreatePool (GameObject ObjectToPool , int numberOfObjects)
	{
		ObjectPool = new GameObject[numberOfObjects];
		this.ObjectToPool = ObjectToPool;

		for (int i = 0; i < ObjectPool.Length; i++)
		{
			ObjectPool[i]= Instantiate(ObjectToPool);
			ObjectPool[i].SetActive(false);
		}

	}
	/// <summary>
	/// A destroyed slot is refilled with a new inactive copy that a later call can return. Returns
	/// null when no surviving copy is inactive.
	/// </summary>
	public GameObject GetObject()
	{

		for (int i = 0; i < ObjectPool.Length; i++)
		{
			if (ObjectPool[i])
			{
				if (!ObjectPool[i].activeSelf)
				{
					ObjectPool[i].SetActive(true);
					return ObjectPool[i];
				}
			}
			else
			{
				ObjectPool[i]= Instantiate(ObjectToPool);
				ObjectPool[i].SetActive(false);
			}
		}
		return null;
	}
}
