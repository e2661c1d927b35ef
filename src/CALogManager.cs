/*
 * A single static instance that forwards each message to Debug.Log.
 */
using UnityEngine;

public class CALogManager
{
    public static readonly CALogManager Instance = new CALogManager();

    public void Log(string message)
    {
        Debug.Log(message);
    }
}
