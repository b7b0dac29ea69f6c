/*
 * Tag component recording which SimpleObjectPool spawned its GameObject.
 */
using UnityEngine;

public class PooledObject : MonoBehaviour {
    public SimpleObjectPool pool;
}
