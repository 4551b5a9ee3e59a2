/*
 * Serves menu buttons and the Escape pause toggle. It loads scenes, pauses all audio through
 * AudioListener, and resumes by setting Time.timeScale back to 1 and hiding the pause menu.
 */
using UnityEngine;

public class ButtonManager : MonoBehaviour {
    public GameObject pauseMenu;

    public void ChangeScene(string sceneName)
    {
        Application.LoadLevel(sceneName);
    }

    public void SoundOn()
    {
        AudioListener.pause = false;
    }

    public void SoundOff()
    {
        AudioListener.pause = true;
    }

    public void backToGame() 
    {
        Time.timeScale = 1;
        pauseMenu.SetActive(false);
    }

    void Start()
    {
        // The time scale carries over between scene loads, so a scene entered while paused would
        // otherwise start frozen.
        Time.timeScale = 1;
    }

    void Update()
    {
       
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if(Time.timeScale == 1)
            {
                Time.timeScale = 0;
                pauseMenu.SetActive(true);
            }
            else
            {
                Time.timeScale = 1;
                pauseMenu.SetActive(false); 
            }
        }
    }
}
