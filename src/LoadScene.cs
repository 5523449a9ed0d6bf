/*
 * Keeps the latest awakened instance in a static field and starts an asynchronous scene load that,
 * when asked, waits for ActivateScene before switching.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
    public static LoadScene instance;
    private AsyncOperation operation;

    private void Awake()
    {
        instance = this;
    }

    public void StartLoading(string sceneName, bool activate)
    {
        operation = SceneManager.LoadSceneAsync(sceneName);
        operation.allowSceneActivation = activate;
    }

    public void ActivateScene()
    {
        operation.allowSceneActivation = true;
    }
}
