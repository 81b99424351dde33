/*
 * Every 0.7 seconds, starting 0.7 seconds after Start, spawns one Prefab at each Spawners position
 * with a random rotation and destroys each copy 6 seconds later.
 */
using UnityEngine;
using System.Collections;

public class DemoSceneSpawner : MonoBehaviour {

    public GameObject Prefab;
    public Transform[] Spawners;

    private void Start() {
        InvokeRepeating("SpawnPrefab", 0.7f, 0.7f);
    }

    private void SpawnPrefab() {
        foreach (Transform SpawnerItem in Spawners) {
            StartCoroutine(DestroyGameObject(Instantiate(Prefab, SpawnerItem.position, Random.rotation), 6.0f));
        }
    }

    private IEnumerator DestroyGameObject(Object ObjectToDestroy, float delay) {
        yield return new WaitForSeconds(delay);
        Destroy(ObjectToDestroy);

    }
}
