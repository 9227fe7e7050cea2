/*
 * Lets the keycard unlock this door: each child hinge gets a ±90 degree limit and is pushed away
 * from the player, a sound plays, and the message changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopDoorInteractions : Interactable
{

    public override void Interact(string item)
    {
        switch (item)
        {
            case "keycard":
                // unlock the door; the keycard can no longer be used here
                foreach (HingeJoint j in GetComponentsInChildren<HingeJoint>())
                {
                    JointLimits limits = new JointLimits();
                    limits.max = 90;
                    limits.min = -90;
                    j.limits = limits;
                    // The push grows with distance, so a hinge 2 units from the player gets a
                    // force of magnitude 80.
                    j.GetComponent<Rigidbody>().AddForce((j.transform.position - GameObject.FindGameObjectWithTag("Player").transform.position) * 40);
                }
                GetComponent<AudioSource>().Play();
                // Removes one keycard entry, so canInteract fails for it once no entry is left.
                items.Remove("keycard");
                message = "The door has been unlocked";
                break;

        }
    }

}
