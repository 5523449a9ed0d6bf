/*
 * Measures an interval against Time.time, so it follows game time; BeginTimer must be called
 * before IsTime or GetTime give meaningful results.
 */
using UnityEngine;


public class Timer
{
    private float time, interval;

    public void BeginTimer(float interval)
    {
        time = Time.time;
        this.interval = interval;
    }

    public bool IsTime()
    {
        return Time.time >= this.time + this.interval;
    }

    public string GetTime()
    {
        // Example: 75.5 s left gives msec 7550, shown as 01:15.50; the last field is hundredths of
        // a second, and zero or negative time shows 00:00.00.
        float timer = (time + interval) - Time.time;
        int msec = (int)(timer * 100);
        int minutesValue = 0;
        int secondsValue = 0;
        int msecondsValue = 0;

        if (timer>0)
        {
            minutesValue = msec / 6000;
            secondsValue = ((msec % 6000) / 100);
            msecondsValue = (msec % 100);
        }
            return string.Format("{0:00}:{1:00}.{2:00}", minutesValue, secondsValue, msecondsValue);
    }

}
