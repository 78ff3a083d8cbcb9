/*
 * Walks a transform hierarchy depth-first and calls a callback for each component implementing the
 * event-handler interface T. When inactive objects are included, components come from
 * GetComponents into a pooled list; otherwise ExecuteEvents.Execute delivers them. Children are
 * copied into a pooled list before recursing, and a child destroyed during the walk is skipped by
 * the null check. Each list is cleared when disposed back to its pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FuzzyEngine.Utilities;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace FuzzyEngine
{
	public static class UnknowReceiverExtension
	{
		private class PooledList< T > : Pool< PooledList< T > >.Poolable , IEnumerable
		{
			public List< T > m_List;

			public PooledList( int lCapacity )
			{
				m_List = new List< T >( lCapacity );
			}

			protected override void OnReturnedToPool()
			{
				m_List.Clear();
			}

			public IEnumerator GetEnumerator()
			{
				return m_List.GetEnumerator();
			}
		}

		private static Pool< PooledList< Component > > m_ComponentListPool;
		private static Pool< PooledList< Transform > > m_TransformListPool;

		static UnknowReceiverExtension()
		{
			// Component lists are released before recursion, while one transform list stays held
			// per depth level, hence the larger transform pool.
			m_ComponentListPool = new Pool< PooledList< Component > >( 4 , () => new PooledList< Component >( 16 ) );
			m_TransformListPool = new Pool< PooledList< Transform > >( 16 , () => new PooledList< Transform >( 16 ) );
		}

		public static void UnknownReceiver< T >( this Transform lRoot , Action< T > lCallback , bool lTargetInactive = true ) where T : class, IEventSystemHandler
		{
			if ( lCallback == null )
				return;

			// With lTargetInactive false, an inactive object ends the walk for its whole subtree,
			// because its children are never visited.
			if ( !lTargetInactive && !lRoot.gameObject.activeInHierarchy )
				return;

			if ( lTargetInactive )
			{
				using ( PooledList< Component > lComponentList = m_ComponentListPool.Instance )
				{
					lRoot.GetComponents( typeof( T ) , lComponentList.m_List );

					foreach ( Component lComponent in lComponentList )
					{
						lCallback( lComponent as T );
					}
				}
			}
			else
			{
				ExecuteEvents.Execute< T >( lRoot.gameObject , null , ( lComponent , lBaseData ) =>
				{
					lCallback( lComponent );
				} );
			}

			// This list is held until every child's recursion returns, so a hierarchy deeper than
			// 16 levels empties the pool; extra lists are then allocated with a warning and
			// dropped on return once the pool is full.
			using ( PooledList< Transform > lTransformList = m_TransformListPool.Instance )
			{
				foreach ( Transform lChild in lRoot )
				{
					lTransformList.m_List.Add( lChild );
				}

				foreach ( Transform lChild in lTransformList )
				{
					if ( lChild )
					{
						UnknownReceiver( lChild , lCallback , lTargetInactive );
					}
				}
			}
		}

		public static void UnknownReceiver< T >( this GameObject lRoot , Action< T > lCallback , bool lTargetInactive = true ) where T : class, IEventSystemHandler
		{
			UnknownReceiver( lRoot.transform , lCallback , lTargetInactive );
		}

		public static void UnknownReceiver< T >( this Component lRoot , Action< T > lCallback , bool lTargetInactive = true ) where T : class, IEventSystemHandler
		{
			UnknownReceiver( lRoot.transform , lCallback , lTargetInactive );
		}
	}
}
