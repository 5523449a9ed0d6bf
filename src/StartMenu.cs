/*
 * Starts loading SceneName on Start. Play stores NewGame as 1, shows the loading panel, hides both
 * buttons, and activates the loaded scene two seconds later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartMenu : MonoBehaviour
{
    private LoadScene load;
    public string SceneName;
    public GameObject loading;
    public GameObject startButton;
    public GameObject loadButton;

    private void Start()
    {
        load = LoadScene.instance;
        load.StartLoading(SceneName, false);
        loading.SetActive(false);

    }
    public void Play()
    {
        PlayerPrefs.SetInt("NewGame", 1);
        Invoke("Latency", 2);
        loading.SetActive(true);
        startButton.SetActive(false);
        loadButton.SetActive(false);
    }

    public void Exit()
    {
        Application.Quit();
    }

     void Latency()
    {
        load.ActivateScene();
    }

}
