/*
 * Holds one quest objective's tag, text, type and completion flag; dynamicCheck objectives keep
 * itemName and itemCount in extraInfo.
 */
using System.Collections.Generic;

public class QuestObjective
{
	public bool isComplete;

	public string tag = string.Empty;

	public string text = string.Empty;

	public string type = string.Empty;

	public Dictionary<string, string> extraInfo = new Dictionary<string, string>();

	public QuestObjective(string theTag, string theText, string theType)
	{
		this.tag = theTag;
		this.text = theText;
		this.type = theType;
	}
}
