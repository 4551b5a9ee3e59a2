/*
 * Shows a short-lived bow that follows the BowSpawnPoint object every frame and destroys itself
 * 0.2 seconds after spawning; CharacterMovement spawns one on each click.
 */
using UnityEngine;
using System.Collections;

public class BowScript : MonoBehaviour
{
    private GameObject bowSpawnPoint;
    
    void Awake()
    {
        bowSpawnPoint = GameObject.Find("BowSpawnPoint");
        StartCoroutine(WaitAndDestroy(0.2f));
    }
    
    // Update is called once per frame
    void Update()
    {
        transform.position = bowSpawnPoint.transform.position;
    }

    IEnumerator WaitAndDestroy(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Destroy(gameObject);
    }
}
