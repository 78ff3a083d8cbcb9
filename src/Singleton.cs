/*
 * Offers two singleton forms. Singleton<T> loads, on first Instance access, the Resources asset
 * named after T, or creates a new instance with an error, and calls Initialize after each load.
 * SingletonMonoBehaviour<T> keeps the first instance to Awake and destroys the game objects of
 * later duplicates.
 */
using UnityEngine;
using UnityEngine.Scripting;

namespace FuzzyEngine
{
	public abstract class SingletonBase : ScriptableObjectResettable
	{
		// Virtual Functions

		protected virtual void Initialize()
		{ }
	}

	public abstract class Singleton< T > : SingletonBase where T : Singleton< T >
	{
		#region Static Accessors
		private static T m_Instance;
		public static T Instance
		{
			get
			{
				// Unity's bool test treats a destroyed asset as missing, so Instance reloads it
				// instead of returning a dead object.
				if ( !m_Instance )
				{
					LoadAsset();
				}
				return m_Instance;
			}
		}
		#endregion

		private static void LoadAsset()
		{
			// Instance snatching attempt
			m_Instance = Resources.Load< T >( typeof( T ).Name );

			// If no instance is available, create one
			if ( !m_Instance )
			{
				Debug.LogError( string.Format( "Singleton<{0}>: Could not find singleton project asset, creating new instance.", typeof( T ).Name ) );
				m_Instance = CreateInstance< T >();
			}

			m_Instance.Initialize();
		}

		// Constructors

		protected Singleton() { }
	}

	public abstract class SingletonMonoBehaviour< T > : MonoBehaviour where T : SingletonMonoBehaviour< T >
	{
		#region Static Accessors
		private static T s_Instance;
		public static T Instance
		{
			get
			{
				return s_Instance;
			}
		}
		#endregion

		protected virtual void Awake()
		{
			if ( s_Instance == null )
			{
				s_Instance = this as T;
			}
			else
			{
				Debug.LogError( string.Format( "Singleton<{0}>: Awake invoked but singleton instance already exists.", GetType().Name ) );
				Destroy( gameObject );
			}
		}

		protected virtual void OnDestroy()
		{
			// A destroyed duplicate must not clear the slot still held by the original.
			if ( s_Instance == this )
			{
				s_Instance = default( T );
			}
		}
	}
}
