/*
 * Defines a component with empty Start and Update, so it has no effect.
 */
using UnityEngine;

public class RemoveScript : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
