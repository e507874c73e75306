/*
 * Serializable, inspector-edited description of one notification. Its name is the lookup key in
 * NotificationConfig, and several fields apply only on Android.
 */
using System;
using UnityEngine;

[Serializable]
public class Notification
{
    [Tooltip("Friendly name for notification")]
    public string name;
    [Tooltip("Title of notification")]
    public string title;
    [Tooltip("Message of notification")]
    public string message;
    [Tooltip("Text of ticker - android only")]
    public string ticker;
    [Tooltip("Id, must be unique - only android")]
    public int id;
    [Tooltip("Big icon - only android")]
    public string bigIcon;
    [Tooltip("Small icon - only android")]
    public string smallIcon;
}
