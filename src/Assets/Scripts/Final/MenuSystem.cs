/*
 * Switches between the main, options and instructions panels, and starts play by enabling the
 * player and HUD. It ends play by showing the end screen from the player's view; time is frozen
 * from Start until Play and again after End.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuSystem : MonoBehaviour
{
    public GameObject mainMenu, optionsMenu, instructionsMenu, menuCamera, player, HUD, endScreen;
    public AudioSource high, low;

    // Start is called before the first frame update
    void Start()
    {
        // Freezes physics and time-based motion behind the menu until Play sets the scale back to
        // 1.
        Time.timeScale = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ShowMain()
    {
        mainMenu.SetActive(true);
        optionsMenu.SetActive(false);
        instructionsMenu.SetActive(false);
        low.Play();
    }

    public void ShowOptions()
    {
        mainMenu.SetActive(false);
        optionsMenu.SetActive(true);
        instructionsMenu.SetActive(false);
        high.Play();
    }

    public void ShowInstructions()
    {
        mainMenu.SetActive(false);
        optionsMenu.SetActive(false);
        instructionsMenu.SetActive(true);
        high.Play();
    }

    public void Play()
    {
        mainMenu.SetActive(false);
        optionsMenu.SetActive(false);
        instructionsMenu.SetActive(false);
        player.SetActive(true);
        HUD.SetActive(true);
        menuCamera.SetActive(false);
        Time.timeScale = 1;
        high.Play();
    }

    public void End()
    {
        endScreen.SetActive(true);
        // Copying the player camera's pose keeps the end screen on the same view the player had
        // before the player is disabled.
        menuCamera.transform.position = player.GetComponentInChildren<Camera>().transform.position;
        menuCamera.transform.rotation = player.GetComponentInChildren<Camera>().transform.rotation;
        menuCamera.SetActive(true);
        player.SetActive(false);
        HUD.SetActive(false);
        Time.timeScale = 0;
    }

    public void Reload()
    {
        // Reloads the scene at build index 0, which resets all state.
        SceneManager.LoadScene(0);
    }
}
