/*
 * Serializable network settings: a timeout, a retry count and a ping address.
 */
using System;

[Serializable]
public class NetworkConfig
{
    public float timeout;
    public int retryCount;
    public string pingAddress;
}
