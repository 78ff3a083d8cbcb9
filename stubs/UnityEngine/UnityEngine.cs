// Stand-in for the Unity engine, not Unity itself: only the members that FuzzyEngine calls, plus what a
// caller needs to play the engine's part (make objects, parent them, switch them off, load a scene).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal static readonly HashSet< Object > s_Live = new HashSet< Object >();
		internal static readonly HashSet< Object > s_Kept = new HashSet< Object >();

		public string name { get; set; }

		public Object()
		{
			s_Live.Add( this );
		}

		public static implicit operator bool( Object lObject )
		{
			return lObject is not null && s_Live.Contains( lObject );
		}

		/// <summary>
		/// Destroys at once, within the call, whereas Unity defers destroying an object until the
		/// end of the current frame.
		/// </summary>
		public static void Destroy( Object lObject )
		{
			if ( lObject )
			{
				s_Live.Remove( lObject );
				lObject.Destroyed();
			}
		}

		/// <summary>
		/// Records any object, but LoadScene here spares only marked root GameObjects, so marking a
		/// component keeps nothing, unlike Unity, which keeps that component's whole GameObject
		/// hierarchy.
		/// </summary>
		public static void DontDestroyOnLoad( Object lObject )
		{
			s_Kept.Add( lObject );
		}

		internal virtual void Destroyed() { }

		// The engine calls Awake and OnDestroy by name, whatever their access.
		internal void Call( string lMethod )
		{
			GetType().GetMethod( lMethod , BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic )?.Invoke( this , null );
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List< Component > m_Components = new List< Component >();

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && ( transform.parent is null || transform.parent.gameObject.activeInHierarchy );

		public GameObject( string lName )
		{
			name = lName;
			transform = Add( new Transform() );
		}

		public void SetActive( bool lValue )
		{
			activeSelf = lValue;
		}

		public T AddComponent< T >() where T : Component
		{
			T lComponent = Add( (T)Activator.CreateInstance( typeof( T ) , true ) );
			lComponent.Call( "Awake" );
			return lComponent;
		}

		private T Add< T >( T lComponent ) where T : Component
		{
			lComponent.gameObject = this;
			m_Components.Add( lComponent );
			return lComponent;
		}

		internal override void Destroyed()
		{
			transform.parent = null;
			foreach ( Transform lChild in transform.Cast< Transform >().ToList() )
			{
				Destroy( lChild.gameObject );
			}
			foreach ( Component lComponent in m_Components.ToList() )
			{
				Destroy( lComponent );
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public void GetComponents( Type lType , List< Component > lResults )
		{
			lResults.Clear();
			lResults.AddRange( gameObject.m_Components.Where( lType.IsInstanceOfType ) );
		}

		internal override void Destroyed()
		{
			Call( "OnDestroy" );
			gameObject.m_Components.Remove( this );
			// As in the engine, a destroyed component no longer reaches its object.
			gameObject = null;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour { }

	public class Transform : Component , IEnumerable
	{
		private readonly List< Transform > m_Children = new List< Transform >();
		private Transform m_Parent;

		public Transform parent
		{
			get => m_Parent;
			set
			{
				m_Parent?.m_Children.Remove( this );
				m_Parent = value;
				m_Parent?.m_Children.Add( this );
			}
		}

		public IEnumerator GetEnumerator()
		{
			return m_Children.GetEnumerator();
		}
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// Awake is not called here, unlike Unity, which calls it on the new ScriptableObject.
		/// </summary>
		public static T CreateInstance< T >() where T : ScriptableObject
		{
			return (T)Activator.CreateInstance( typeof( T ) , true );
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Returns the first live ScriptableObject whose name equals the path, unlike Unity, which
		/// loads an asset by path from a Resources folder.
		/// </summary>
		public static T Load< T >( string lPath ) where T : Object
		{
			return Object.s_Live.OfType< T >().FirstOrDefault( lAsset => lAsset is ScriptableObject && lAsset.name == lPath );
		}
	}

	public static class Debug
	{
		public static void LogWarning( object lMessage )
		{
			Console.Error.WriteLine( "Warning: " + lMessage );
		}

		public static void LogError( object lMessage )
		{
			Console.Error.WriteLine( "Error: " + lMessage );
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// Stands for the change of scene: every root GameObject not marked by DontDestroyOnLoad goes.
		/// </summary>
		public static void LoadScene( string lSceneName )
		{
			foreach ( GameObject lObject in Object.s_Live.OfType< GameObject >().ToList() )
			{
				if ( lObject.transform.parent is null && !Object.s_Kept.Contains( lObject ) )
				{
					Object.Destroy( lObject );
				}
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }

	public class BaseEventData { }

	public static class ExecuteEvents
	{
		public delegate void EventFunction< T1 >( T1 lHandler , BaseEventData lEventData );

		/// <summary>
		/// Reaches only the target's handlers of type T that are active and enabled.
		/// </summary>
		public static bool Execute< T >( GameObject lTarget , BaseEventData lEventData , EventFunction< T > lFunctor ) where T : IEventSystemHandler
		{
			List< Component > lHandlers = new List< Component >();
			if ( lTarget.activeInHierarchy )
			{
				lTarget.transform.GetComponents( typeof( T ) , lHandlers );
				lHandlers.RemoveAll( lHandler => lHandler is Behaviour lBehaviour && !lBehaviour.enabled );
			}
			foreach ( Component lHandler in lHandlers )
			{
				lFunctor( (T)(object)lHandler , lEventData );
			}
			return lHandlers.Count > 0;
		}
	}
}

namespace UnityEngine.UI
{
	internal class Placeholder { }
}

namespace UnityEngine.Scripting
{
	internal class Placeholder { }
}
