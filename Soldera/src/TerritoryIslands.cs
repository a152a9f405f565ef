/*
 * Empty MonoBehaviour with no fields or methods, so it adds no behavior.
 */
using UnityEngine;
using SOLDERA.Map.Sprite;

public class TerritoryIslands : MonoBehaviour {
}
