/// <summary>
/// Serializable status effect subclass that adds no fields or behavior.
/// </summary>
[System.Serializable]
public class CarryingBro : StatusEffect
{
}
