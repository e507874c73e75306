// Stand-in for the native popup plugin (global namespace; not served by any registry): a shown
// popup is logged and kept in NativePopup.Shown; the host or a test presses a button with
// NativePopup.Press(state) or Press(label), which raises the plugin's completion event.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum MessageState
{
    MESSAGE_SHOW_OK,
    ActionOne,
    ActionTwo,
    ActionThree
}

public abstract class NativePopup
{
    public static readonly List<NativePopup> Shown = new List<NativePopup>();

    public string Title { get; private set; }
    public string Message { get; private set; }
    public string[] Buttons { get; private set; }
    public bool Answered { get; private set; }

    protected NativePopup(string title, string message, params string[] buttons)
    {
        Title = title;
        Message = message;
        Buttons = buttons;
    }

    protected void Show()
    {
        Shown.Add(this);
        Debug.Log("Native popup: " + Title + " | " + Message + " [" + string.Join("] [", Buttons) + "]");
    }

    // Answers the oldest open popup with state; false when none is open.
    public static bool Press(MessageState state)
    {
        var popup = Shown.Find(p => !p.Answered);
        if (popup == null)
        {
            return false;
        }
        popup.Answered = true;
        popup.Complete(state);
        return true;
    }

    // Answers the newest open popup that has a button with this label; false when none has.
    public static bool Press(string label)
    {
        Func<NativePopup, int> index = p => Array.FindIndex(p.Buttons, b => string.Equals(b, label, StringComparison.OrdinalIgnoreCase));
        var popup = Shown.FindLast(p => !p.Answered && index(p) >= 0);
        if (popup == null)
        {
            return false;
        }
        popup.Answered = true;
        popup.Complete(popup.StateOf(index(popup)));
        return true;
    }

    // A dialog's buttons answer ActionOne, ActionTwo, ActionThree in their order.
    protected virtual MessageState StateOf(int button)
    {
        return (MessageState)(button + 1);
    }

    protected abstract void Complete(MessageState state);
}

public class NativeMessage : NativePopup
{
    public NativeMessage(string title, string message, string ok) : base(title, message, ok)
    {
        Show();
    }

    protected override MessageState StateOf(int button)
    {
        return MessageState.MESSAGE_SHOW_OK;
    }

    protected override void Complete(MessageState state)
    {
        AndroidMessage.Raise(state);
    }
}

public static class AndroidMessage
{
    public static event Action<MessageState> onMessagePopupComplete;

    internal static void Raise(MessageState state)
    {
        var handler = onMessagePopupComplete;
        if (handler != null)
        {
            handler(state);
        }
    }
}

public class NativeRateUS : NativePopup
{
    public NativeRateUS(string title, string message, string yes, string later, string no) : base(title, message, yes, later, no)
    {
    }

    public string AppleId { get; private set; }

    public void SetAppleId(string appleId)
    {
        AppleId = appleId;
    }

    public void InitRateUS()
    {
        Show();
    }

    protected override void Complete(MessageState state)
    {
        IOSDialog.Raise(state);
    }
}

public static class IOSDialog
{
    public static event Action<MessageState> onDialogPopupComplete;

    internal static void Raise(MessageState state)
    {
        var handler = onDialogPopupComplete;
        if (handler != null)
        {
            handler(state);
        }
    }
}
