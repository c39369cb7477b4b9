/*
 * Drops pickup daggers at a random x between two marker objects, at the spawner's own height, once
 * every waitToSpawn seconds.
 */
using UnityEngine;

public class DaggerSpawner : MonoBehaviour
{
    public GameObject spawnPos1;
    public GameObject spawnPos2;
    public GameObject dagger;
    public float waitToSpawn;

    private float minX;
    private float maxX;
    private float spawnPos;
    private float waitToSpawnWorking;

    private CommonFunctions _CommonFunctions = new CommonFunctions();

    // Use this for initialization
    void Start ()
    {
        // Orders the markers so Random.Range gets min then max; markers at x 3 and -2 give a range
        // of -2 to 3.
        if (spawnPos1.transform.position.x > spawnPos2.transform.position.x)
        {
            maxX = spawnPos1.transform.position.x;
            minX = spawnPos2.transform.position.x;
        }
        else
        {
            maxX = spawnPos2.transform.position.x;
            minX = spawnPos1.transform.position.x;
        }

    }
	
	// Update is called once per frame
	void Update ()
    {
        // The countdown starts at 0, so the first dagger appears on the first frame.
        if(waitToSpawnWorking > 0)
        {
            waitToSpawnWorking -= Time.deltaTime;
        }
        else
        {
            waitToSpawnWorking = waitToSpawn;
            spawnDagger();
        }
        
    }

    public void spawnDagger()
    {
        spawnPos = Random.Range(minX, maxX);
        GameObject lastSpawnedDagger = Instantiate(dagger, new Vector3(spawnPos, transform.position.y, transform.position.z),transform.rotation); 
        // Set right after Instantiate, before the dagger's Start runs, so it sets itself up as a
        // pickup.
        lastSpawnedDagger.GetComponent<DaggerController>().isPickup = true;
    }

}
