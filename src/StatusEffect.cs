/*
 * Serializable base type with no members; CarryingBro and CarryingPoop derive from it.
 */
using System;
using UnityEngine;

[Serializable]
public class StatusEffect
{
}
