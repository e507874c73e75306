/*
 * Maps each request component to a fixed index from 0 to 4, and TotalComponents (5) tells the
 * context how many component slots each entity holds.
 */
using System; public static class RequestsComponentsLookup {public const int CheckVersion = 0;public const int Destroy = 1;public const int GameStateChangeRequest = 2;public const int RoundStartRequest = 3;public const int ShowOutdatedVersionPopup = 4;public const int TotalComponents = 5;
/// <summary>
/// Ordered by index, so entry 2 here and in componentTypes is GameStateChangeRequest.
/// </summary>
public static readonly string[] componentNames = {"CheckVersion","Destroy","GameStateChangeRequest","RoundStartRequest","ShowOutdatedVersionPopup"};
public static readonly Type[] componentTypes = {typeof(Zalvevex.CheckVersionComponent),typeof(Zalvevex.DestroyComponent),typeof(Zalvevex.GameStateChangeRequest),typeof(Zalvevex.RoundStartRequestComponent),typeof(Zalvevex.ShowOutdatedVersionPopupComponent)};
}
