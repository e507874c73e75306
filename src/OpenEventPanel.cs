/*
 * Panel whose open handling only calls the base Panel's OnOpen.
 */
using Zalvevex.Common.GUI;
using UnityEngine;

public class OpenEventPanel : Panel
{
    public override void OnOpen()
    {
        base.OnOpen();
    }
}
