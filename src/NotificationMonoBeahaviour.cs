/*
 * Forwards Unity's application pause and resume events to the injected NotificationService.
 */
using Zalvevex;
using Zalvevex.Common;
using UnityEngine;
using Zenject;

public class NotificationMonoBeahaviour : MonoBehaviour
{
    [Inject]
    NotificationService _service;

    void OnApplicationPause(bool pause)
    {
        _service.OnApplicationPause(pause);
    }
}
