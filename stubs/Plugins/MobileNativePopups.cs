// Stand-in for the native popups plug-in: the alert prints its text and presses its one button.
using System;
using UnityEngine;

namespace TheNextFlow.UnityPlugins
{
    public static class MobileNativePopups
    {
        public static void OpenAlertDialog(string title, string message, string button, Action onClick)
        {
            Debug.Log("Alert " + title + ": " + message + " [" + button + "]");
            onClick();
        }
    }
}
