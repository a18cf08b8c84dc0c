/*
 * Declares an empty MenuScreen subclass; it adds no fields or methods of its own.
 */
using UnityEngine;

public class Controls : MenuScreen {
  
}
