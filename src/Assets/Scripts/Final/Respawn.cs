/*
 * Records the starting position and rotation in Start and puts the object back there whenever it
 * enters a trigger tagged Respawn.
 */
using UnityEngine;

public class Respawn : MonoBehaviour
{
    private Vector3 respawnPos;
    private Quaternion respawnRot;

    // Start is called before the first frame update
    void Start()
    {
        respawnPos = transform.position;
        respawnRot = transform.rotation;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Respawn"))
        {
            transform.position = respawnPos;
            transform.rotation = respawnRot;
        }
    }
}
