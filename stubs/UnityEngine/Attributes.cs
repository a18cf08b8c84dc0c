// Stand-in for Unity's engine (UnityEngine): the attributes scripts put on classes and fields (inert). Not Unity's code.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute {}
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute {}
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName){}
	}
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute {
		public Type type;
		public RequireComponent(Type requiredComponent){ type = requiredComponent; }
	}
}
