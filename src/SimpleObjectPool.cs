/*
 * Reuses instances of one prefab. GetObject hands out a stored inactive instance, or creates and
 * tags a new one, and always activates it. ReturnObject deactivates and stores an object only when
 * it came from this pool.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Assertions; 

public class SimpleObjectPool : MonoBehaviour {
    public GameObject prefab;
    private List<GameObject> inactiveInstances = new List<GameObject>();
    
    public GameObject GetObject() {
        GameObject spawnedGameObject;
        if (inactiveInstances.Count > 0) {
            // Takes objects from the front of the list, so they are reused in the order they were
            // returned.
            spawnedGameObject = inactiveInstances[0];
            inactiveInstances.RemoveAt(0);
        }
        else {
            spawnedGameObject = (GameObject)GameObject.Instantiate(prefab);
            PooledObject pooledObject = spawnedGameObject.AddComponent<PooledObject>(); //attach a pooled object component so we can return it to this pool later
            pooledObject.pool = this;
        }
        spawnedGameObject.SetActive(true);
        return spawnedGameObject;
    }


    public void ReturnObject(GameObject toReturn) {
        PooledObject pooledObject = toReturn.GetComponent<PooledObject>();
        // Objects that belong to another pool or carry no tag are destroyed instead of stored.
        if (pooledObject != null && pooledObject.pool == this) {
            toReturn.SetActive(false);
            inactiveInstances.Add(toReturn);
        }
        else {
            Debug.LogWarning(toReturn.name + " was returned to a pool it wasn't spawned from! Destroying.");
            Destroy(toReturn);
        }
    }
}
