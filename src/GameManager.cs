/*
 * Runs one round. Input is blocked during a 4-second countdown, then 30 seconds of building
 * follow, then wind blows for 3 seconds. The round ends in a win if any pig survives, or in a loss
 * as soon as all pigs are gone. Block gates input in other scripts as well as the timer here.
 * Timed Invoke calls drive the start, the wolf breath at 29.5 s and the pig hurry sound every 4 s
 * from 5 s until the wind starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    private float counter = 30.0f;
    private AudioManager audio;
    private Timer timer;
    private int pigNumb = 3;
    public GameObject wind;
    private UIManager ui;
    private bool callWind;
    private bool gameOver;
    private bool block;

    public bool Block { get => block; set => block = value; }

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        audio = AudioManager.instance;
        ui = UIManager.instance;
        timer = new Timer();
        ui.UpdateTimer(timer.GetTime());
        Block = true;
        Invoke("StartTimer", 4f);
        wind.SetActive(false);
        audio.StartGame();
        Invoke("Blow", 29.5f);
        InvokeRepeating("CallHarry", 5f, 4f);
    }

    void Update()
    {
        if (!Block)
        {
            ui.UpdateTimer(timer.GetTime());
            if(timer.IsTime())
            {
                // Solta o vento
                if (!callWind)
                    CallWind();
                else
                    // Se em 3 segundos os porquinhos não morrerem ou necessitarem de suporte, a fase termina
                    gameOver = true;
            }
        }
        if (gameOver)
        {
            // Block is still false only on the first gameOver frame, so the good-end sound plays
            // once; later frames call Win again, which UIManager ignores once a screen is showing.
            if (!Block && pigNumb > 0)
                audio.GoodEnd();
            Block = true;
            if (pigNumb > 0)
            {
                ui.Win();
            }
            else
            {
                ui.GameOver();
            }
        }
        // The loss check runs every frame, even while blocked, so losing the last pig during the
        // countdown or the wind also ends the round.
        if(pigNumb <= 0 && !gameOver)
        {
            Block = true;
            audio.GameOver();
            gameOver = true;
        }
    }

    private void CallWind()
    {
        ui.RemoveTimer();
        callWind = true;
        wind.SetActive(true);
        timer.BeginTimer(3.0f);
        CancelInvoke("CallHarry");
    }
    
    //Call ao porquinho
    public void CallHarry()
    {
        audio.Hurry();
    }

    //Reduz +1 porquinho
    public void RemovePig()
    {
        if (pigNumb > 0)
            pigNumb--;
    }

    public void MainMenu()
    {
        SceneManager.LoadScene("StartMenu");
    }

    public void PlayAgain()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void StartTimer()
    {
        timer.BeginTimer(counter);
        Block = false;
        ui.HideTimer();
    }

    public void Blow()
    {
        audio.Wolf();
    }
}
