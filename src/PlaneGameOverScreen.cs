/*
 * Game-over screen that keeps the base behaviour and only sets its panel depth.
 */
using UnityEngine;

public class PlaneGameOverScreen : GameOverScreen
{
	
}
