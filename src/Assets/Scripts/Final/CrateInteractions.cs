using System.Collections.Generic;
using UnityEngine;

public class CrateInteractions : Interactable
{

    public GameObject ladder;

    /// <summary>
    /// Only "ladder" has an effect; any other item name leaves state unchanged.
    /// </summary>
    public override void Interact(string item)
    {
        switch (item)
        {
            case "ladder":
                // place the ladder; it can no longer be used here
                ladder.SetActive(true);
                GetComponent<AudioSource>().Play();
                items.Remove("ladder");
                message = "I can escape through here now";
                break;

        }
    }

}
