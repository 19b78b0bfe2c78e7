using UnityEngine;

public class Pool:MonoBehaviour {

	private GameObject[] ObjectPool;
	private GameObject ObjectToPool;

	public void CreatePool(GameObject ObjectToPool,int numberOfObjects){
		ObjectPool = new GameObject[numberOfObjects];
		this.ObjectToPool = ObjectToPool;

		for(int i=0;i<ObjectPool.Length;i++){
			ObjectPool[i] = Instantiate(ObjectToPool);
			ObjectPool[i].SetActive(false);
		}
	}

	/// <summary>
	/// CreatePool must run first. Returns the first inactive object, now active.
	/// Returns null when all objects are active.
	/// </summary>
	public GameObject GetObject(){

		for(int i=0;i<ObjectPool.Length;i++){

			if(ObjectPool[i] == null)
			{
				ObjectPool[i] = Instantiate(ObjectToPool);
				ObjectPool[i].SetActive(false);
			}
			if(ObjectPool[i].activeSelf == false)
			{
				ObjectPool[i].SetActive(true);
				return ObjectPool[i];
			}

		}

		return null;

	}
		
}
