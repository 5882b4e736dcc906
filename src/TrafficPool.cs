/*
 * Builds a pool of traffic objects under this transform and reuses them. Start creates
 * amountToPool inactive copies, Shoot reactivates a free one at a given lane and depth, and
 * InitialTracks spreads up to six along x. Awake publishes the instance as SharedInstance so
 * PooledTrack can call Shoot once a car passes local z 100, and Start must run before either call.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrafficPool : MonoBehaviour
{
	public static TrafficPool SharedInstance;
	public List<GameObject> pooledObjects;
	public GameObject[] objectsToPool;
	public int amountToPool;

	public GameObject poolStartPos;
	int prefabIndex;
	void Awake()
	{
		SharedInstance = this;
	}

	// Start is called before the first frame update
	void Start()
	{
		pooledObjects = new List<GameObject>();
		for (int i = 0; i < amountToPool; i++)
		{
			GameObject obj = Instantiate(objectsToPool[prefabIndex],transform.position,transform.rotation);
			prefabIndex++;
			// Prefabs are used round-robin: with 3 prefabs and amountToPool 5, the copies come
			// from indices 0, 1, 2, 0, 1.
			if(prefabIndex>=objectsToPool.Length){
				prefabIndex = 0;
			}
			obj.transform.parent = transform;
			obj.SetActive(false);
			pooledObjects.Add(obj);
		}
	}

	public GameObject GetPooledObject()
	{
		for (int i = 0; i < pooledObjects.Count; i++)
		{
			if (!pooledObjects[i].activeInHierarchy)
			{
				return pooledObjects[i];
			}
		}
		return null;
	}

	public void Shoot(float moveDelta, float lanePosition)
	{
		GameObject car = GetPooledObject();
		if (car != null)
		{
			car.transform.localPosition = new Vector3(lanePosition, poolStartPos.transform.position.y, moveDelta);
			car.SetActive(true);
		}
	}

	public void InitialTracks()
	{
		for (int i = 0; i < 6; i++)
		{
			GameObject car = GetPooledObject();
			if (car != null)
			{
				// Each copy is shifted along x from its current position by 50, 100, and so on up
				// to 300.
				car.transform.position = (car.transform.position+new Vector3((i+1)*50, 0, 0));
				car.SetActive(true);
			}
		}
	}
}
