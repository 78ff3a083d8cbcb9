using System;
using System.Collections.Generic;
using UnityEngine;

namespace FuzzyEngine.Utilities
{
	/// <summary>
	/// Stack-based pool with a fixed retained capacity; when empty it allocates new instances
	/// instead of failing.
	/// </summary>
	public class Pool< T > where T : Pool< T >.Poolable
	{
		public abstract class Poolable : IDisposable
		{
			/// <summary>
			/// Starts true so an instance never handed out cannot be returned.
			/// </summary>
			bool m_Pooled = true;
			Pool< T > m_Pool;

			internal void Initialize( Pool< T > lPool )
			{
				m_Pool = lPool;
			}

			internal void Popped()
			{
				m_Pooled = false;
			}

			internal void Pushed()
			{
				m_Pooled = true;
			}

			public void ReturnToPool()
			{
				// Guards against double return, for example Dispose after a manual ReturnToPool.
				if ( m_Pooled )
				{
					Debug.LogWarning( "Poolable: Trying to return object to pool that is already in the pool, skipping operation." );
					return;
				}

				m_Pool.Return( this as T );

				// Runs after the push, even when the pool was full and dropped the instance.
				OnReturnedToPool();
			}

			// Virtual Functions

			protected virtual void OnReturnedToPool() { }

			// Interface Implementation ( IDisposable )

			public void Dispose()
			{
				ReturnToPool();
			}
		}

		int m_Capacity;
		Stack< T > m_Elements;
		Func< T > m_Initialize;

		public Pool( int lCapacity , Func< T > lInitialize )
		{
			// Make sure we don't have negative capacity ( just to be safe )
			m_Capacity = Math.Max( lCapacity , 0 );

			// Allocate pool memory, and store initialization function
			m_Elements = new Stack< T >( m_Capacity );
			m_Initialize = lInitialize;
			if ( m_Initialize == null )
			{
				Debug.LogError( "Pool: Element initialization routine is null, not able to populate pool." );
				// Pool stays empty; every later request yields null.
				return;
			}

			// Pre-Populate pool with instances
			for ( int i = 0; i < m_Capacity; ++i )
			{
				T lInstance = NewInstance();
				if ( lInstance == null )
				{
					Debug.LogError( "Pool: Create null instance when populating pool." );
				}
				else
				{
					m_Elements.Push( lInstance );
				}
			}
		}

		private T NewInstance()
		{
			if ( m_Initialize == null )
				return null;

			T lInstance = m_Initialize();
			if ( lInstance == null )
				return null;

			// Binds the instance to this pool so ReturnToPool knows where to go.
			lInstance.Initialize( this );
			return lInstance;
		}

		private T _Instance
		{
			get
			{
				// We could just avoid this check, and let Pop call fail, but we might want to have more control over this
				if ( m_Elements.Count == 0 )
				{
					// Create a new instance
					Debug.LogWarning( "Pool: Pool exausted, allocating new instance." );
					T lInstance = NewInstance();
					if ( lInstance == null )
					{
						Debug.LogError( "Pool: Create null instance." );
					}

					// Return instance
					return lInstance;
				}

				return m_Elements.Pop();
			}
		}

		private void Return( T lInstance )
		{
			if ( lInstance == null )
			{
				Debug.LogError( "Pool: Cannot return null instance to pool." );
				return;
			}

			// Marked as pooled even when dropped, so later returns of it are ignored.
			lInstance.Pushed();

			// Instances made beyond capacity are discarded on return, keeping at most m_Capacity
			// stored.
			if ( m_Elements.Count == m_Capacity )
			{
				// If we are at our maximum capacity we just let it die
				Debug.LogWarning( "Pool: At maximum capacity, instance not added to pool." );
				return;
			}

			m_Elements.Push( lInstance );
		}

		public T Instance
		{
			get
			{
				T lInstance = _Instance;
				if ( lInstance == null )
				{
					Debug.LogError( "Pool: Retrived null element from pool, this is not expected behaviour." );
					return null;
				}

				// Marks the instance as handed out so that one ReturnToPool is accepted.
				lInstance.Popped();

				return lInstance;
			}
		}
	}
}
