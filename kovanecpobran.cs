/*
 * Destroys the parent object when anything enters this trigger.
 */
using UnityEngine;

[System.Serializable]
public class kovanecpobran : MonoBehaviour
{

    void OnTriggerEnter(Collider other)
    {
        Destroy(transform.parent.gameObject);
    }

    void Main()
    {
    }

}
