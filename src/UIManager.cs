/*
 * Holds the scene's UI references behind a static instance set in Awake and writes timer and stock
 * text into them. The screens object serves as both the countdown overlay and the result
 * container. It is shown at Start and hidden by HideTimer. Win and GameOver show their screen only
 * while screens is inactive, so the first result shown stays and later calls do nothing.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIManager : MonoBehaviour
{
    public static UIManager instance;
    public GameObject timerBox;
    public Text timer;
    public Text twigQuantity;
    public Text woodQuantity;
    public Text bigWoodQuantity;
    public Text rockQuantity;
    public Text bigRockQuantity;
    public Text brickQuantity;
    public Text hayQuantity;
    public GameObject screens;
    public GameObject winScreen;
    public GameObject gameOverScreen;

    private void Awake()
    {
        instance = this;
    }
    void Start()
    {

        screens.SetActive(true);
    }

    public void UpdateTimer(string text)
    {
        timer.text = text;
    }

    /// <summary>
    /// The parameter order differs from the field order; callers pass wood, rock, brick, hay,
    /// bigWood, bigRock, then twig.
    /// </summary>
    public void UpdateQuantities(int woodQ, int rockQ, int brickQ, int hayQ, int bigWoodQ, int bigRockQ, int twig)
    {
        woodQuantity.text = woodQ.ToString();
        rockQuantity.text = rockQ.ToString();
        brickQuantity.text = brickQ.ToString();
        hayQuantity.text = hayQ.ToString();
        bigRockQuantity.text = bigRockQ.ToString();
        bigWoodQuantity.text = bigWoodQ.ToString();
        twigQuantity.text = twig.ToString();
    }

    public void RemoveTimer()
    {
        timerBox.SetActive(false);
    }

    public void Win()
    {
        if (!screens.activeInHierarchy)
        {
            screens.SetActive(true);
            winScreen.SetActive(true);
        }
    }

    public void GameOver()
    {
        if (!screens.activeInHierarchy)
        {
            screens.SetActive(true);
            gameOverScreen.SetActive(true);

        }
    }

    public void HideTimer()
    {
        screens.SetActive(false);
    }
}
