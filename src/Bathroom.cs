/*
 * Room subtype that adds no members of its own to Room.
 */
using UnityEngine;

public class Bathroom : Room {
}
