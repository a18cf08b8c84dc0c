using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

/// <summary>
/// Binds the types named in a save file for BinaryFormatter, allowing only what the saves hold:
/// WorldData and DeathData, the records, stats, load packages and status effects inside them, and
/// the lists, arrays and primitives they are made of. Any other type is refused with a
/// SerializationException before an object of it is built.
/// </summary>
public class SaveBinder : SerializationBinder {

	// Load packages and status effects are saved as their subclasses, so a subclass of one counts.
	static readonly Type[] saveTypes = {
		typeof(WorldData), typeof(DeathData), typeof(PersistantStatsManager.PersistantStats), typeof(QuestData), typeof(QuestState),
		typeof(RoomData), typeof(NPCData), typeof(FurnitureData), typeof(UniqueSaveableData), typeof(InventoryData),
		typeof(NPCLoadPackage), typeof(FurnitureLoadPackage), typeof(UniqueSaveableLoadPackage), typeof(StatusEffect)
	};

	public override Type BindToType(string assemblyName, string typeName) {
		Type type = Type.GetType(typeName + ", " + assemblyName);
		if (type == null || !IsSaveType(type)) {
			throw new SerializationException("A save file may not hold the type " + typeName);
		}
		return type;
	}

	static bool IsSaveType(Type type) {
		if (type.IsArray) {
			return IsSaveType(type.GetElementType());
		}
		if (type.IsGenericType) {
			return type.GetGenericTypeDefinition() == typeof(List<>) && IsSaveType(type.GetGenericArguments()[0]);
		}
		if (type.IsPrimitive || type == typeof(string)) {
			return true;
		}
		foreach (Type saveType in saveTypes) {
			if (saveType.IsAssignableFrom(type)) {
				return true;
			}
		}
		return false;
	}
}
