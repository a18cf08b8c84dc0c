/*
 * A room type that adds nothing to the Room base.
 */
using UnityEngine;

public class Garden : Room
{
}
