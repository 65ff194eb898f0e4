/*
 * Logs by name each message a script under test sends, with hit also keeping its string argument
 * as hit:arg, so tests can compare the exact call sequence.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>A script that records the messages the game sends it.</summary>
public class Recorder : MonoBehaviour
{
    public readonly List<string> calls = new List<string>();
    public void hit(string arg) => calls.Add("hit:" + arg);
    public void activateMe() => calls.Add("activateMe");
    public void blendIn() => calls.Add("blendIn");
    public void blendOut() => calls.Add("blendOut");
    public void loadAdvert() => calls.Add("loadAdvert");
    public void playAlarm() => calls.Add("playAlarm");
    public void stopAlarm() => calls.Add("stopAlarm");
}
