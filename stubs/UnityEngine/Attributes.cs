// Stand-in for Unity's engine attributes that the game's scripts carry. They hold their data and
// do nothing else here; the engine stand-in reads SerializeField when it wires new components.
using System;

namespace UnityEngine
{
    /// <summary>A non-public field that is serialized (and so wired) like a public one.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>Lets a component's callbacks run in the editor; there is no editor here.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    /// <summary>Names a component type that the component needs on its GameObject.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type requiredComponent;

        public RequireComponent(Type requiredComponent)
        {
            this.requiredComponent = requiredComponent;
        }
    }

    /// <summary>Base of the attributes that pick an inspector drawer for a field.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public abstract class PropertyAttribute : Attribute
    {
    }
}
