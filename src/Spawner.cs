/*
 * Every spawnCooldown seconds places a random hazard prefab under hazardsParent, within 6 units in
 * x of the spawner.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public Transform hazardsParent;
    public GameObject[] hazards;
    public float spawnCooldown = 0.05f;
    public float chancePer100 = 0.1f;

    private void Start()
    {
        InvokeRepeating("Spawn", 0, spawnCooldown);
    }

    void Spawn()
    {
        Quaternion spawnRotation;

        int hazardIndex;
        // chancePer100 is a percent: 0.1 gives a 0.001 chance of the rare prefab at index 0.
        if (Random.Range(0f, 1f) <= (chancePer100 / 100))
        {
            hazardIndex = 0;
        }
        else
        {
            // The int overload excludes the max, so this picks 1 to Length-1.
            hazardIndex = Random.Range(1, hazards.Length);
        }

        // Prefabs below index 8 get a random roll around z.
        if(hazardIndex < 8)
        {
            spawnRotation = Quaternion.Euler(0, 0, Random.Range(0f, 360f));
        }
        else
        {
            spawnRotation = Quaternion.identity;
        }

        Vector3 spawnPosition = new Vector3(Random.Range(-6 + transform.position.x, 6 + transform.position.x), Random.Range(-0.5f, 0.5f), 9);

        Instantiate(hazards[hazardIndex], spawnPosition, spawnRotation, hazardsParent);
    }
}
