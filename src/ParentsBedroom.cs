/*
 * Room subclass with no members of its own; behaviour comes from Room.
 */
using UnityEngine;

public class ParentsBedroom : Room
{

}
