/*
 * Ends the game through the menu when a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class Win : MonoBehaviour
{

    public MenuSystem menu;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Debug.Log("end");
            menu.End();
        }
    }
}
