/*
 * Declares an empty MonoBehaviour that holds no state or logic.
 */
using Entitas;
using UnityEngine;
public class InitRateUsSystem : MonoBehaviour {}
