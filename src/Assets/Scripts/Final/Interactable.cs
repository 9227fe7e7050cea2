/*
 * Base for objects the player uses items on: canInteract checks an item name against the
 * serialized items list, and subclasses react in Interact and may change message.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class Interactable : MonoBehaviour
{
    public AudioSource voiceover;
    public bool hasVoice = true;
    [SerializeField]
    protected string message, displayName;
    [SerializeField]
    protected List<string> items;

    public string getMessage()
    {
        return message;
    }

    public string getName()
    {
        return displayName;
    }

    public bool canInteract(string item)
    {
        return items.Contains(item);
    }

    public abstract void Interact(string item);
}
