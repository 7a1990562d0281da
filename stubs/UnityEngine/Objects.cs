// Stand-in for the game engine (UnityEngine), which does not run on these machines: objects, components and
// transforms, with only what the scripts call. EngineHost runs them as the engine's player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool IsDestroyed;

		static bool IsAlive(Object Obj)
		{
			return !ReferenceEquals(Obj, null) && !Obj.IsDestroyed;
		}

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object A, Object B)
		{
			return (IsAlive(A) || IsAlive(B)) ? ReferenceEquals(A, B) : true;
		}

		public static bool operator !=(Object A, Object B)
		{
			return !(A == B);
		}

		public override bool Equals(object Other)
		{
			return Other is Object && this == (Object)Other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Takes effect at once in this stub: the object compares equal to null, and a component is
		/// gone from GetComponent right away. Unity delays the destruction until after the current
		/// Update loop.
		/// </summary>
		public static void Destroy(Object Obj)
		{
			if(Obj is GameObject)
			{
				((GameObject)Obj).transform.parent= null;
				EngineHost.Forget((GameObject)Obj);
			}
			else if(Obj is Component)
			{
				((Component)Obj).gameObject.Components.Remove((Component)Obj);
			}
			Obj.IsDestroyed= true;
		}

		// Copies the object with its components and children; references inside the copy point at the copies.
		public static GameObject Instantiate(GameObject Original, Vector3 Position, Quaternion Rotation)
		{
			Dictionary<Object, Object> Copies= new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			// The copy keeps the original's name, where Unity appends "(Clone)". ShallowCopy
			// copies every field, private ones included, where Unity copies only serialized
			// fields.
			GameObject Copy= Original.CloneTree(null, Copies);
			foreach(Component Clone in Copies.Values.OfType<Component>().Where(Clone => !(Clone is Transform)))
			{
				Clone.RemapReferences(Copies);
			}
			Copy.transform.position= Position;
			Copy.transform.rotation= Rotation;
			EngineHost.AwakeTree(Copy);
			return Copy;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> Components= new List<Component>();
		bool IsActiveSelf= true;
		public Transform transform {get; private set;}

		public GameObject(string Name)
		{
			name= Name;
			transform= new Transform();
			transform.gameObject= this;
			Components.Add(transform);
			EngineHost.Objects.Add(this);
		}

		public bool activeSelf {get{return IsActiveSelf;}}
		public bool activeInHierarchy {get{return IsActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);}}

		public void SetActive(bool Value)
		{
			IsActiveSelf= Value;
			EngineHost.AwakeTree(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T Added= new T();
			Added.gameObject= this;
			Components.Add(Added);
			EngineHost.AwakeTree(this);
			return Added;
		}

		public T GetComponent<T>() where T : class
		{
			return Components.OfType<T>().FirstOrDefault();
		}

		internal GameObject CloneTree(Transform Parent, Dictionary<Object, Object> Copies)
		{
			GameObject Copy= new GameObject(name);
			Copy.IsActiveSelf= IsActiveSelf;
			Copy.transform.parent= Parent;
			Copy.transform.localPosition= transform.localPosition;
			Copy.transform.localRotation= transform.localRotation;
			Copies[this]= Copy;
			Copies[transform]= Copy.transform;
			foreach(Component Original in Components.Where(C => !(C is Transform)))
			{
				Component Clone= Original.ShallowCopy();
				Clone.gameObject= Copy;
				Clone.IsAwake= Clone.IsStarted= false;
				Copy.Components.Add(Clone);
				Copies[Original]= Clone;
			}
			foreach(Transform Child in transform.Children)
			{
				Child.gameObject.CloneTree(Copy.transform, Copies);
			}
			return Copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject {get; internal set;}
		public Transform transform {get{return gameObject.transform;}}
		internal bool IsAwake, IsStarted;

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		internal Component ShallowCopy()
		{
			return (Component)MemberwiseClone();
		}

		internal void RemapReferences(Dictionary<Object, Object> Copies)
		{
			for(Type Declaring= GetType(); Declaring != typeof(Component); Declaring= Declaring.BaseType)
			{
				foreach(var Field in Declaring.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
				{
					object Value= Field.GetValue(this);
					if(Value is Object && Copies.ContainsKey((Object)Value))
					{
						Field.SetValue(this, Copies[(Object)Value]);
					}
					else if(Value is IList)
					{
						// Lists are copied as the engine copies serialized fields.
						IList CopiedList= (IList)Activator.CreateInstance(Field.FieldType);
						foreach(object Item in (IList)Value)
						{
							CopiedList.Add(Item is Object && Copies.ContainsKey((Object)Item) ? Copies[(Object)Item] : Item);
						}
						Field.SetValue(this, CopiedList);
					}
				}
			}
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field in this stub: changing it runs no OnEnable or OnDisable, which Unity calls
		/// when enabled changes.
		/// </summary>
		public bool enabled= true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator Routine)
		{
			return EngineHost.StartCoroutine(this, Routine);
		}
	}

	public class Transform : Component
	{
		Transform Parent;
		internal List<Transform> Children= new List<Transform>();
		public Vector3 localPosition {get; set;}
		public Quaternion localRotation {get; set;}= Quaternion.identity;

		// Keeps the world position and rotation, as the engine does.
		public Transform parent
		{
			get{return Parent;}
			set
			{
				Vector3 WorldPosition= position;
				Quaternion WorldRotation= rotation;
				if(Parent != null)
				{
					Parent.Children.Remove(this);
				}
				Parent= value;
				if(Parent != null)
				{
					Parent.Children.Add(this);
				}
				position= WorldPosition;
				rotation= WorldRotation;
			}
		}

		public Vector3 position
		{
			get{return (Parent == null) ? localPosition : Parent.position + (Parent.rotation * localPosition);}
			set{localPosition= (Parent == null) ? value : Quaternion.Inverse(Parent.rotation) * (value - Parent.position);}
		}

		public Quaternion rotation
		{
			get{return (Parent == null) ? localRotation : Parent.rotation * localRotation;}
			set{localRotation= (Parent == null) ? value : Quaternion.Inverse(Parent.rotation) * value;}
		}

		public Vector3 eulerAngles
		{
			get{return rotation.eulerAngles;}
			set{rotation= Quaternion.Euler(value);}
		}

		public Vector3 forward {get{return rotation * Vector3.forward;}}
		public Vector3 right {get{return rotation * Vector3.right;}}
		public Vector3 up {get{return rotation * Vector3.up;}}
		public int childCount {get{return Children.Count;}}

		public Transform GetChild(int Index)
		{
			return Children[Index];
		}

		// Turns by the angles in degrees about the object's own axes.
		public void Rotate(Vector3 Eulers)
		{
			localRotation= localRotation * Quaternion.Euler(Eulers);
		}
	}
}
