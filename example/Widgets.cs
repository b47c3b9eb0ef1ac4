using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What a scene file does in Unity: sets serialized fields (private ones too), and gives every
/// widget that a screen leaves empty a child object of its own.
/// </summary>
public static class Widgets
{
    private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static T Set<T>(T target, string field, object value)
    {
        Field(target.GetType(), field).SetValue(target, value);
        return target;
    }

    public static object Get(object target, string field)
    {
        return Field(target.GetType(), field).GetValue(target);
    }

    private static FieldInfo Field(Type type, string name)
    {
        for (; type != null; type = type.BaseType)
        {
            var field = type.GetField(name, Flags | BindingFlags.DeclaredOnly);
            if (field != null)
            {
                return field;
            }
        }

        throw new MissingFieldException(name);
    }

    /// <summary>
    /// Adds T on a new child of parent (a prefab when parent is null), sets the given fields
    /// (name, value, ...), then fills the widgets left empty.
    /// </summary>
    public static T Add<T>(GameObject parent, string name, params object[] fields) where T : Component
    {
        var go = parent != null ? Child(parent.transform, name) : Host.Prefab(new GameObject(name));

        var component = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            Set(component, (string)fields[i], fields[i + 1]);
        }

        return (T)Fill(component);
    }

    /// <summary>
    /// Fills the serialized fields left empty: widgets and objects get a child each (arrays three),
    /// sprites a blank one, serializable classes a new instance, as Unity's serializer does. The
    /// engine's own widgets are left as they are.
    /// </summary>
    public static Component Fill(Component component)
    {
        if (!(component is MonoBehaviour) || component is Graphic || component is Selectable)
        {
            return component;
        }

        for (var type = component.GetType(); type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
        {
            foreach (var field in type.GetFields(Flags | BindingFlags.DeclaredOnly))
            {
                if (field.IsInitOnly || field.IsLiteral || field.GetValue(component) != null ||
                    !(field.IsPublic || field.IsDefined(typeof(SerializeField))) || field.IsDefined(typeof(NonSerializedAttribute)))
                {
                    continue;
                }

                var fieldType = field.FieldType;
                if (fieldType.IsArray && Fillable(fieldType.GetElementType()))
                {
                    var array = Array.CreateInstance(fieldType.GetElementType(), 3);
                    for (int i = 0; i < 3; i++)
                    {
                        array.SetValue(Make(component, fieldType.GetElementType(), field.Name + i), i);
                    }

                    field.SetValue(component, array);
                }
                else if (Fillable(fieldType))
                {
                    field.SetValue(component, Make(component, fieldType, field.Name));
                }
                else if (fieldType.IsClass && fieldType.IsDefined(typeof(SerializableAttribute)) && !fieldType.IsArray &&
                         fieldType != typeof(string) && !typeof(Delegate).IsAssignableFrom(fieldType) &&
                         !fieldType.IsGenericType && fieldType.GetConstructor(Type.EmptyTypes) != null)
                {
                    field.SetValue(component, Activator.CreateInstance(fieldType));
                }
            }
        }

        return component;
    }

    /// <summary>
    /// A new child of parent; under a UI object it is a UI object too, with a RectTransform.
    /// </summary>
    public static GameObject Child(Transform parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        if (parent is RectTransform)
        {
            go.AddComponent<RectTransform>();
        }

        return go;
    }

    private static bool Fillable(Type type)
    {
        return type == typeof(GameObject) || type == typeof(Sprite) || type == typeof(Material) ||
               typeof(Component).IsAssignableFrom(type);
    }

    private static object Make(Component owner, Type type, string name)
    {
        if (type == typeof(Sprite))
        {
            return new Sprite();
        }

        if (type == typeof(Material))
        {
            return new Material();
        }

        var go = Child(owner.transform, name);
        if (type == typeof(GameObject))
        {
            return go;
        }

        if (type == typeof(Transform))
        {
            return go.transform;
        }

        if (type == typeof(RectTransform))
        {
            return go.AddComponent<RectTransform>();
        }

        var component = go.AddComponent(type);
        if (component is InputField input)
        {
            input.textComponent = Add<Text>(go, "Text");
        }
        else if (component is Selectable)
        {
            go.AddComponent<Image>();
            Add<Text>(go, "Text");
        }

        return Fill(component);
    }

    /// <summary>
    /// The texts that are on screen: every active Text with something to say.
    /// </summary>
    public static IEnumerable<string> Texts()
    {
        return UnityEngine.Object.FindObjectsOfType<Text>()
            .Where(text => text.gameObject.activeInHierarchy && !string.IsNullOrEmpty(text.text))
            .Select(text => text.text);
    }
}
