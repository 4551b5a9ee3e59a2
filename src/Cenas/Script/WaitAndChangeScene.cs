/*
 * Loads the Main scene ten seconds after this component starts, waiting in a coroutine.
 */
using UnityEngine;
using System.Collections;

public class WaitAndChangeScene : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(WaitAndChange(10.0f));
    }

    void Update()
    {

    }

    IEnumerator WaitAndChange(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Application.LoadLevel("Main");
    }
}
