using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;

public class Pause : MonoBehaviour
{
    [SerializeField]
    GameObject pauseMenu;

    [SerializeField]
    RigidbodyFirstPersonController playerControls;

    /// <summary>
    /// Each Pause press flips this, and the menu, mouse look, cursor and time all follow it.
    /// "Pause" must be defined as an Input Manager button.
    /// </summary>
    bool paused;

    ///Each frame.
    private void Update()
    {
        //If user presses esc.
        if (Input.GetButtonDown("Pause"))
        {
            Debug.Log("esc");
            //Enable/disable pause menu.
            paused = !paused;
            pauseMenu.SetActive(paused);
            //Unlocks/locks the cursor in the game when menu is exited/entered.
            playerControls.mouseLook.lockCursor = !paused;
            //Frees the cursor while paused, confines it otherwise.
            Cursor.lockState = paused ? CursorLockMode.None : CursorLockMode.Confined;
            //Depending on if game is paused or not, pauses or resumes all time related functions in the game.
            Time.timeScale = paused ? 0 : 1;
            
        }
    }
}
