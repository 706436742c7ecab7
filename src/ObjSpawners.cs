/*
 * Spawns batches of random prefabs at random spawn points on a random timer. Update adds frame
 * time and, once it reaches the current wait, resets the timer, draws a new wait and spawns
 * numberToSpawn objects, each parented and uniformly scaled.
 */
using UnityEngine;

public class ObjSpawners : MonoBehaviour {

	public GameObject[] spawnPoints;
	public GameObject[] objectsToSpawn;
	private float spawnTimer;
	public float spawnIntervalMax;
	public float spawnIntervalMin;
	private float presentSpawnWaitValue;
	public int numberToSpawn;
	public Transform parentToSpanOBJ;
	public float scaleMin;
	public float scaleMax;

	// Use this for initialization
	void Start () {
		setNewSpawnWaitValue ();
	}
	
	// Update is called once per frame
	void Update () {
		spawnTimer += Time.deltaTime;
		if ( spawnTimer >= presentSpawnWaitValue) {
			spawnTimer = 0;
			setNewSpawnWaitValue();
			for(int i = 0; i <numberToSpawn; i++){
				spawnAnObject();
			}
			
		}
	}

	public void setNewSpawnWaitValue(){
		presentSpawnWaitValue = Random.Range(spawnIntervalMin, spawnIntervalMax);
	}

	public void spawnAnObject(){
		// The integer Random.Range excludes its upper bound, so each index stays inside its array;
		// an empty array throws here.
		GameObject spawned = (GameObject)Instantiate (objectsToSpawn[Random.Range (0, objectsToSpawn.Length)], spawnPoints[Random.Range (0, spawnPoints.Length)].transform.position, Quaternion.identity);
		spawned.transform.parent = parentToSpanOBJ;

		float scale = Random.Range (scaleMin, scaleMax);
		spawned.transform.localScale = new Vector3 (scale, scale, scale);

		spawned.SetActive (true);
	}
}
