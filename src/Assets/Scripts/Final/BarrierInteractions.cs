/*
 * An interactable whose Interact ignores the item and changes nothing.
 */
using UnityEngine;

public class BarrierInteractions : Interactable
{

    public override void Interact(string item)
    {

    }

}
