/*
 * Gates debug logging by script name: a message is logged only if its name is listed and the flag
 * at the same index is true.
 */
using UnityEngine;

public class DebugScript : MonoBehaviour
{
    public static DebugScript Instance { get; set; }

    public string[] scriptsNames =
        { "GooglePlayScript" };

    public bool[] isEnabled =
        { true };
    public void DebugMsg(string msg, string scriptName)
    {
        // Unknown names give -1, and names past the end of the flag array are dropped without
        // logging.
        int index = System.Array.IndexOf(scriptsNames, scriptName);
        if (index < 0 || index >= isEnabled.Length) return;
        bool enabled = isEnabled[index];
        if (enabled == true) Debug.Log(msg);
    }

}
