/*
 * Keeps this object a fixed height above the player every frame.
 */
using UnityEngine;

public class Weather : MonoBehaviour
{
    [SerializeField]
    private Transform player;
    [SerializeField]
    private float height = 50;
    void Update()
    {
        this.transform.position = player.position + new Vector3(0, height, 0);
    }
}
