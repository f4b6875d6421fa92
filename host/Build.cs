// Helpers for building scenes in code: what a scene file would hold (objects, components, serialized fields).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Build
{
	/// <summary>
	/// Public and non-public instance fields. Set and Get add DeclaredOnly and Static and walk the
	/// base types themselves. Blanks adds only DeclaredOnly.
	/// </summary>
	const BindingFlags Fields = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent.transform);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// The fields are read as name/value pairs, so ("grid", grid, "Drag_Level", levels) makes two
	/// Set calls. A lone trailing item is ignored because the loop needs i + 1 &lt; Length.
	/// </summary>
	public static T Add<T>(GameObject go, params object[] fields) where T : Component
	{
		var c = go.AddComponent<T>();
		for (int i = 0; i + 1 < fields.Length; i += 2)
			Set(c, (string)fields[i], fields[i + 1]);
		return c;
	}

	public static void Set(object target, string field, object value)
	{
		// DeclaredOnly hides inherited fields, so each base type is searched in turn. The most
		// derived type that declares the name wins. If no type declares it, the ArgumentException
		// names the object's own type.
		for (var type = target.GetType(); type != null; type = type.BaseType)
		{
			var f = type.GetField(field, Fields | BindingFlags.DeclaredOnly | BindingFlags.Static);
			if (f == null)
				continue;
			f.SetValue(target, Convert(value, f.FieldType));
			return;
		}
		throw new ArgumentException(target.GetType().Name + " has no field " + field);
	}

	/// <summary>
	/// This is the same lookup as Set, but the value is returned unconverted. A wrong T makes the
	/// cast throw.
	/// </summary>
	public static T Get<T>(object target, string field)
	{
		for (var type = target.GetType(); type != null; type = type.BaseType)
		{
			var f = type.GetField(field, Fields | BindingFlags.DeclaredOnly | BindingFlags.Static);
			if (f != null)
				return (T)f.GetValue(target);
		}
		throw new ArgumentException(target.GetType().Name + " has no field " + field);
	}

	/// <summary>
	/// There are two rewrites. A GameObject given for a component-typed field becomes that object's
	/// component of the field type, which is added if it is missing. So passing a Text's GameObject
	/// where a Text is expected works.
	/// </summary>
	static object Convert(object value, Type type)
	{
		if (value is GameObject go && typeof(Component).IsAssignableFrom(type))
			return go.GetComponent(type) ?? go.AddComponent(type);
		// Lists are rebuilt only when they don't already fit the field, element by element through
		// Convert. For example, a GameObject[] given to an Image[] field becomes the objects'
		// Images. The element type comes from the array, or from the first generic argument for a
		// list.
		if (value is IList list && !type.IsInstanceOfType(value))
		{
			var element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
			var array = Array.CreateInstance(element, list.Count);
			for (int i = 0; i < list.Count; i++)
				array.SetValue(Convert(list[i], element), i);
			if (type.IsArray)
				return array;
			// A non-array target is created with its parameterless constructor and filled in array
			// order.
			var typed = (IList)Activator.CreateInstance(type);
			foreach (var item in array)
				typed.Add(item);
			return typed;
		}
		// Anything else, such as a boxed int or an existing component, is passed through as is.
		return value;
	}

	/// Fills each unset serialized field of a scene object type (GameObject, Transform, UI components, AudioSource)
	/// with a blank child named after the field, so that only the links between scripts need writing out.
	public static void Blanks(Component c)
	{
		// The component must derive from MonoBehaviour, because the walk stops only on reaching
		// that type.
		for (var type = c.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
		{
			foreach (var f in type.GetFields(Fields | BindingFlags.DeclaredOnly))
			{
				// Only fields Unity would serialize are filled: public ones or those marked
				// [SerializeField].
				if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
					continue;
				// Fields already linked by Add or Set are kept, so Blanks has to run after the
				// explicit links.
				if (f.GetValue(c) is UnityEngine.Object o && o != null)
					continue;
				// Cases are tried in order: a child GameObject, then a child's Transform (for
				// Transform and its subclasses), then a Sprite loaded from Resources by the field
				// name. Last come plain engine components and non-array UI types; && binds tighter
				// than ||, so UI script types such as Text are caught by the namespace test. For
				// example, an unset Text txtScore gets a child "txtScore" with a Text.
				if (f.FieldType == typeof(GameObject))
					f.SetValue(c, Obj(f.Name, c.gameObject));
				else if (typeof(Transform).IsAssignableFrom(f.FieldType))
					f.SetValue(c, Obj(f.Name, c.gameObject).transform);
				else if (f.FieldType == typeof(Sprite))
					f.SetValue(c, Resources.Load<Sprite>(f.Name));
				else if (typeof(Component).IsAssignableFrom(f.FieldType) && !typeof(MonoBehaviour).IsAssignableFrom(f.FieldType) || f.FieldType.Namespace == "UnityEngine.UI" && !f.FieldType.IsArray)
					f.SetValue(c, Obj(f.Name, c.gameObject).AddComponent(f.FieldType));
			}
		}
	}

	/// <summary>
	/// The Image is added before the Button. A null onClick leaves the button without a listener,
	/// for callers that wire it later.
	/// </summary>
	public static Button Button(GameObject parent, string name, Action onClick, bool active = true)
	{
		var go = Obj(name, parent, active);
		go.AddComponent<Image>();
		var b = go.AddComponent<Button>();
		if (onClick != null)
			b.onClick.AddListener(() => onClick());
		return b;
	}

	public static Text Text(GameObject parent, string name, string text = "")
	{
		var t = Obj(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}
}
