/*
 * An NPC subtype that adds no members, so it behaves exactly as NPC.
 */
using UnityEngine;

public class KinesmaticNPC : NPC
{}
