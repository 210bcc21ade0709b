/*
 * Counts elapsed game time, and optionally a countdown, on each frame while active, and formats
 * seconds as clock text. When the countdown reaches zero it is clamped to 0, stopped, and
 * onCountDownCompleted is raised once. getGameTime is static and stores its intermediate values in
 * shared static fields.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    /// <summary>
    /// Scratch fields reused by getGameTime; their values matter only during a call.
    /// </summary>
    private static int mySeconds;
    private static int myHours;
    private static int myMinutes;

    private static string mySec;
    private static string myMin;
    private static string myHou;

    public float timer = 0;
    public float countDown = 0;

    private bool isManagerActive = true;
    private bool isCountDownActive = false;

    public delegate void CountDownEventHandler();
    /// <summary>
    /// Static, so handlers subscribe on the class and are notified of completions from any
    /// TimeManager instance.
    /// </summary>
    public static event CountDownEventHandler onCountDownCompleted;

    void Update()
    {
        if (isManagerActive)
        {
            updateGameTime();
            updateCountDown();
        }
    }

    private void updateGameTime()
    {
        timer += Time.deltaTime;
    }

    private void updateCountDown()
    {
        if (isCountDownActive)
        {
            countDown -= Time.deltaTime;
            // A frame can overshoot below zero, so the value is clamped to 0 and the display shows
            // 00:00 rather than a negative time.
            if (countDown <= 0)
            {
                countDown = 0;
                isCountDownActive = false;
                broadcast();
            }
        }
    }

    /// <summary>
    /// Calling this again replaces the remaining time. A value of 0 or less completes on the next
    /// active frame.
    /// </summary>
    public void startCountDown(int seconds)
    {
        countDown = seconds;
        isCountDownActive = true;
    }

    public void broadcast()
    {
        if (onCountDownCompleted != null)
            onCountDownCompleted();
    }

    public static string getGameTime(float timeSeconds)
    {
        // Convert.ToInt32 rounds to the nearest integer, with ties going to even, so 59.6 s
        // becomes 60 and shows "01:00".
        mySeconds = System.Convert.ToInt32(timeSeconds);
        myHours = mySeconds / 3600;
        mySeconds = mySeconds % 3600;
        myMinutes = mySeconds / 60;
        mySeconds = mySeconds % 60;

        mySec = mySeconds.ToString();
        myMin = myMinutes.ToString();
        myHou = myHours.ToString();

        if (myHours < 10)
            myHou = myHou.Insert(0, "0");

        if (myMinutes < 10)
            myMin = myMin.Insert(0, "0");

        if (mySeconds < 10)
            mySec = mySec.Insert(0, "0");

        // Hours appear only when they are non-zero. 3725 s gives 1 h, 2 min and 5 s, shown as
        // "01:02:05", while 125 s shows as "02:05".
        if (myHours > 0)
            return myHou + ":" + myMin + ":" + mySec;

        return myMin + ":" + mySec;
    }

    public void startManager()
    {
        isManagerActive = true;
    }

    /// <summary>
    /// Pauses the timer and the countdown without clearing them; stopAndResetManager also zeroes
    /// both and cancels the countdown.
    /// </summary>
    public void stopManager()
    {
        isManagerActive = false;
    }

    public void stopAndResetManager()
    {
        isManagerActive = false;
        timer = 0;
        countDown = 0;
        isCountDownActive = false;
    }
}
