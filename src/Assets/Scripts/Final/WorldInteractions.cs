/*
 * Each frame, finds the nearest non-player object the camera looks at within pickupRange, lets the
 * player take Item-tagged objects into an inventory and use a matching item on Interactable-tagged
 * ones, then writes the prompt and message text. Taken objects are deactivated, not destroyed, and
 * dropping reactivates the selected one in front of the camera. inventoryPointer marks the
 * selected object; scrolling moves it, and OnGUI lists the inventory with the selection marked.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class WorldInteractions : MonoBehaviour
{
    [SerializeField]
    private Camera cam;

    [SerializeField]
    private float pickupRange = 1, dropRange = 1;

    [SerializeField]
    private Text crosshair;

    [SerializeField]
    private Text message;

    List<GameObject> inventory = new List<GameObject>();

    int inventoryPointer = 0;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Both start empty each frame, so the UI clears when nothing relevant is targeted.
        string prompt = string.Empty; string chat = string.Empty;
        // use raycasting to determine what object the player is looking at
        GameObject onCrosshair = ObjectOnCrosshair(cam);
        GameObject heldObject = null;

        if (inventory.Count > 0)
        {
            // heldObject is only used for dropping; using an item searches the whole inventory
            // instead.
            heldObject = inventory[inventoryPointer];
        }

        if (onCrosshair != null)
        {
            if (onCrosshair.CompareTag("Item"))
            {
                prompt = "[E]\nTake\n" + onCrosshair.name;
                // The object stays on the crosshair this frame, but once inactive the next raycast
                // no longer hits it.
                if (Input.GetButtonDown("Interact"))
                {
                    //add to inventory
                    inventory.Add(onCrosshair);
                    //make noise on pickup
                    if (onCrosshair.GetComponent<AudioSource>() != null)
                    {
                        onCrosshair.GetComponent<AudioSource>().Play();
                    }
                    //set inactive
                    onCrosshair.SetActive(false);
                }
            }

            if (onCrosshair.CompareTag("Interactable"))
            {
                // Searching parents lets a tagged child collider, such as one door panel, reach
                // the Interactable on itself or an ancestor.
                Interactable interactable = onCrosshair.GetComponentInParent<Interactable>();
                if (interactable != null)
                {
                    GameObject usableObject = null;
                    if (inventory.Count > 0)
                    {
                        // The first inventory item whose name the interactable accepts wins,
                        // whatever object is selected.
                        foreach (GameObject obj in inventory)
                        {
                            if (interactable.canInteract(obj.name))
                            {
                                usableObject = obj;
                                break;
                            }
                        }
                    }

                    //if object being held is able to interact
                    if (usableObject != null && interactable.canInteract(usableObject.name))
                    {
                        prompt = "[E]\nUse\n" + usableObject.name + " > " + interactable.getName();

                        if (Input.GetButtonDown("Interact"))
                        {
                            //use object
                            interactable.Interact(usableObject.name);
                        }
                    }

                    chat = "\n" + interactable.getMessage();
                    // The voiceover plays only the first time the object is looked at, because
                    // hasVoice is cleared right after.
                    if (interactable.voiceover != null && interactable.hasVoice)
                    {
                        interactable.voiceover.Play();
                        interactable.hasVoice = false;
                    }
                }
                else
                {
                    Debug.Log("null");
                }

            }
        }

        if (Input.GetButtonDown("Drop") && inventory.Count > 0)
        {
            // Drops the selected object, not the one used on an interactable.
            DropItem(heldObject);
        }

        if (Input.GetAxis("Scroll") != 0 && inventory.Count > 0)
        {
            // Adding Count before the modulo keeps the index non-negative: pointer 0, scroll -1,
            // three items gives (0 - 1 + 3) % 3 = 2. The int cast turns any scroll value between
            // -1 and 1 into 0.
            inventoryPointer = (inventoryPointer + (int)Input.GetAxis("Scroll") + inventory.Count) % inventory.Count;
        }



        //Update UI
        crosshair.text = prompt;
        message.text = chat;
    }

    GameObject ObjectOnCrosshair(Camera cam)
    {
        // The hits are sorted because RaycastAll returns them in no set order; colliders tagged
        // Player are skipped so the player's own body never blocks the view.
        var hits = Physics.RaycastAll(cam.transform.position, cam.transform.forward, pickupRange).OrderBy(h => h.distance).ToArray();
        foreach (RaycastHit hit in hits)
        {
            if (hit.collider.gameObject.tag != "Player")
            {
                return hit.collider.gameObject;
            }
        }
        return null;
    }

    void DropItem(GameObject obj)
    {

        var hits = Physics.RaycastAll(cam.transform.position, cam.transform.forward, pickupRange).OrderBy(h => h.distance).ToArray();
        // With no hit, the item lands at dropRange; the ray itself still uses pickupRange.
        float dist = dropRange;
        if (hits.Length > 0)
        {
            // Places the item half a unit in front of the first surface, clamped at 0: a hit at
            // 0.8 gives 0.3.
            dist = hits[0].distance - 0.5f;
            if (dist < 0)
            {
                dist = 0;
            }
        }
        // The z value is the distance from the camera, so the item lands on the centre of view at
        // that depth.
        obj.transform.position = cam.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, dist));
        obj.SetActive(true);
        inventory.Remove(obj);
        // If the removed item was last, the pointer steps back one: three items with pointer 2
        // become two items with pointer 1; an empty list keeps it at 0.
        if (inventoryPointer >= inventory.Count)
        {
            inventoryPointer--;
            if (inventoryPointer < 0)
            {
                inventoryPointer = 0;
            }
        }
        if (obj.GetComponent<AudioSource>() != null)
        {
            obj.GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// The list is rebuilt on every GUI pass, right-aligned text across the whole screen with no
    /// box background.
    /// </summary>
    void OnGUI()
    {
        string s = string.Empty;
        for (int i = 0; i < inventory.Count; i++)
        {
            if (i == inventoryPointer)
            {
                s += "> ";
            }
            s += inventory[i].name + "\n";
        }

        GUIStyle style = new GUIStyle(GUI.skin.box);
        style.alignment = TextAnchor.UpperRight;
        style.normal.background = null;
        style.fontSize = 20;
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), s, style);
    }
}
