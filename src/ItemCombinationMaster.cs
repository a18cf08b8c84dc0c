using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Loads two-item recipes from the "csv" resource. Combine then builds the result item by its class
/// name.
/// </summary>
public class ItemCombinationMaster : MonoBehaviour {
	public static ItemCombinationMaster instance;

	List<Dictionary<string,object>> csvData;

	private string fileName = "csv";
	
	private string SPLIT_RE = @",(?=(?:[^""]*""[^""]*"")*(?![^""]*""))";
	private string LINE_SPLIT_RE = @"\r\n|\n\r|\n|\r";
	private char[] TRIM_CHARS = { '\"' };

	// Writen : <result item, [item needed, item needed]>
	// Example: Key of "Grass" with 2 dynamic items "Blades of Grass", "Blades of Grass"
    Dictionary<string, string[]> CraftableItems = new Dictionary<string, string[]>();

    // Writen : <"Needed Item", List<affected items>>
    // Example: Key of "Blades of Grass" with the Value of a List containing 4 Strings "Grass" "Grass" "Grass" "Grass"
    Dictionary<string, List<string>> ItemsUsedInCrafting = new Dictionary<string, List<string>>();
	
	/// <summary>
	/// Read must fill csvData before InitData builds the lookup tables from it.
	/// </summary>
	public void Init() {
		instance = this;
		csvData = Read(fileName);
		InitData();
	}

	/// <summary>
	/// Items are matched by ToString(), so the recipe cells must hold the same strings. Argument
	/// order does not matter: Apple+Poison and Poison+Apple give the same result.
	/// </summary>
	public Item Combine(Item a, Item b) {
        // Quick check to see if we have affected items in the list
        if (ItemsUsedInCrafting.ContainsKey(a.ToString()) && ItemsUsedInCrafting.ContainsKey(b.ToString()))
        {
            // Holds results that both items appear in. A result can be listed more than once if an
            // item appears in several rows for it.
            List<string> intersectionList = new List<string>();

            // The lists we are working with
            List<string> aList;
            ItemsUsedInCrafting.TryGetValue(a.ToString(), out aList);

            List<string> bList;
            ItemsUsedInCrafting.TryGetValue(b.ToString(), out bList);

            // Try to find a intersection
            foreach (string c in aList)
            {
                foreach (string d in bList)
                {
                    if (c == d)
                    {
                        intersectionList.Add(c);
                    }
                }
            }

            // Since we have a intersection, we have a match, now we loop over the list
            // To see which one matches on both items
            for (int i = 0; i < intersectionList.Count; i++)
            {
                string[] tempNeededItems = null;
                CraftableItems.TryGetValue(intersectionList[i], out tempNeededItems);

                // Both ingredients must match the recipe's pair, either way round. Sharing a
                // result alone is not enough.
                if ((tempNeededItems[0] == a.ToString() && tempNeededItems[1] == b.ToString())
                || (tempNeededItems[1] == a.ToString() && tempNeededItems[0] == b.ToString()))
                {
                    // The Result cell must be a class name that Type.GetType can resolve, and the
                    // class needs a parameterless constructor.
                    Item c = Activator.CreateInstance(Type.GetType(intersectionList[i])) as Item;
                    return c;
                }
            }
        }

		return null;
	}

	//--------------------------------------------------
	// Excel Reading into Dictionary
	//--------------------------------------------------
	
	private void InitData() {
		// Rows need Result, item1 and item2 columns. Their values are turned into strings with
		// ToString().
		for (int i = 0; i < csvData.Count; i++) {
			object Result = null;
			object[] NeededItems = new object[2];

			csvData[i].TryGetValue("Result", out Result);
			csvData[i].TryGetValue("item1", out NeededItems[0]);
			csvData[i].TryGetValue("item2", out NeededItems[1]);


            // Make sure we arent copying to much stuff
            if (!CraftableItems.ContainsKey(Result.ToString())) {
                // Make the craftable item array that represents 2 needed items
                string[] Items = { NeededItems[0].ToString(), NeededItems[1].ToString() };
                // When two rows share a Result, only the first row's ingredient pair is kept here.
                CraftableItems.Add(Result.ToString(), Items);
            }


            // Lets also add the two items that we need IF they aren't in the list already
            for (int j = 0; j < NeededItems.Length; j++) {
                
                // Check if the item doesnt already exist
                if (!ItemsUsedInCrafting.ContainsKey(NeededItems[j].ToString()))
                {
                    List<string> List = new List<string>();
                    List.Add(Result.ToString());
                    // Each ingredient maps to every result it takes part in. A recipe that uses
                    // the same item twice adds that result twice.
                    ItemsUsedInCrafting.Add(NeededItems[j].ToString(), List);
                }
                else
                {
                    // Check if our first Result
                    List<string> tempList = null;
                    ItemsUsedInCrafting.TryGetValue(NeededItems[j].ToString(), out tempList);

                    tempList.Add(Result.ToString());
                }
            }
		}
	}

	List<Dictionary<string,object>> Read(string file) {
		List<Dictionary<string,object>> list = new List<Dictionary<string,object>>();

		TextAsset data = Resources.Load (file) as TextAsset;
		
		string[] lines = Regex.Split (data.text, LINE_SPLIT_RE);
		
		if(lines.Length <= 1) return list;
		
		// SPLIT_RE splits only on commas outside double quotes, so a quoted "a,b" stays one cell.
		string[] header = Regex.Split(lines[0], SPLIT_RE);
		for(int i=1; i < lines.Length; i++) {
			
			string[] values = Regex.Split(lines[i], SPLIT_RE);
			// Lines with an empty first cell, such as blank trailing lines, are skipped.
			if(values.Length == 0 ||values[0] == "") continue;
			
			Dictionary<string, object> entry = new Dictionary<string, object>();
			// Extra cells beyond the header are dropped. Missing trailing cells are simply absent
			// from the entry.
			for(int j=0; j < header.Length && j < values.Length; j++ ) {
				string value = values[j];
				// Surrounding quotes and all backslashes are removed before the type is worked
				// out.
				value = value.TrimStart(TRIM_CHARS).TrimEnd(TRIM_CHARS).Replace("\\", "");
				object finalvalue = value;
				int n;
				// Numbers are stored typed. "12" becomes the int 12 and "1.5" becomes the float
				// 1.5; anything else stays a string.
				if(int.TryParse(value, out n))
				{
					finalvalue = n;
				}
				else 
				{
					float f;
					if(float.TryParse(value, out f))
					{
						finalvalue = f;
					}
				}
				entry[header[j]] = finalvalue;
			}
			list.Add (entry);
		}
		return list;
	}
	
}
