/*
 * A furniture type that inherits all behaviour from DragableFurniture unchanged.
 */
using UnityEngine;

public class BookCase : DragableFurniture
{
}
