/*
 * Writes a message to the error log or the normal log, as the flag chooses.
 */
using UnityEngine;

public static class DebugGame
{
    //|||||||||||||||||||||||||||||||||||||||| METHODS ||||||||||||||||||||||||||||||||||||||||
    public static void Log(string message, bool isError)
    {
        if (isError)
        {
            Debug.LogError(message);
        }
        else
        {
            Debug.Log(message);
        }
    }
}
