/*
 * Keeps only the latest Unity log message and its stack trace in public fields, listening only
 * while enabled.
 */
using UnityEngine;


public class debug : MonoBehaviour
{
    public string output = string.Empty;
    public string stack = string.Empty;


    void OnEnable()
    {
        Application.logMessageReceived += HandleLog;
    }

    void OnDisable()
    {
        Application.logMessageReceived -= HandleLog;
    }

    void HandleLog(string logString, string stackTrace, LogType type)
    {
        output = logString;
        stack = stackTrace;
    }
}
