/*
 * Builds a fresh tree of Handler objects for each test and checks UnknownReceiver: a depth-first
 * walk from a GameObject, Transform or Component that reaches every handler by default, skips
 * inactive subtrees and disabled handlers when told not to target inactive ones, ignores a null
 * callback and skips a child destroyed earlier in the walk.
 */
using System.Collections.Generic;
using FuzzyEngine;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace FuzzyEngine.Tests
{
	public interface ITestHandler : IEventSystemHandler { }

	public class Handler : MonoBehaviour , ITestHandler { }

	public class UnknownReceiverTests
	{
		// root holds a ( inactive ) with a1, and b ( handler disabled ) with b1
		private readonly Handler m_Root = Make( "root" , null );
		private readonly Handler m_B;
		private readonly List< string > m_Reached = new List< string >();

		public UnknownReceiverTests()
		{
			Make( "a1" , Make( "a" , m_Root ) ).transform.parent.gameObject.SetActive( false );
			m_B = Make( "b" , m_Root );
			Make( "b1" , m_B );
			// Only b's handler is disabled; its GameObject stays active, so b1 is still reached
			// when inactive ones are skipped.
			m_B.enabled = false;
		}

		private static Handler Make( string lName , Handler lParent )
		{
			Handler lHandler = new GameObject( lName ).AddComponent< Handler >();
			lHandler.transform.parent = lParent?.transform;
			return lHandler;
		}

		private void Reach( ITestHandler lHandler )
		{
			m_Reached.Add( ( (Component)lHandler ).gameObject.name );
		}

		[Fact]
		public void ReachesEveryHandlerDepthFirstFromGameObjectTransformAndComponent()
		{
			m_Root.gameObject.UnknownReceiver< ITestHandler >( Reach );
			m_Root.transform.UnknownReceiver< ITestHandler >( Reach );
			m_Root.UnknownReceiver< ITestHandler >( Reach );
			string[] lOnce = { "root" , "a" , "a1" , "b" , "b1" };
			Assert.Equal( [ .. lOnce , .. lOnce , .. lOnce ] , m_Reached );
		}

		[Fact]
		public void SkipsInactiveSubtreesAndDisabledHandlersWhenNotTargetingInactive()
		{
			m_Root.UnknownReceiver< ITestHandler >( Reach , false );
			Assert.Equal( [ "root" , "b1" ] , m_Reached );
		}

		[Fact]
		public void NullCallbackDoesNothing()
		{
			Assert.Null( Record.Exception( () => m_Root.UnknownReceiver< ITestHandler >( null ) ) );
		}

		[Fact]
		public void SkipsChildDestroyedByAnEarlierCallback()
		{
			m_Root.UnknownReceiver< ITestHandler >( lHandler =>
			{
				Reach( lHandler );
				if ( m_Reached.Count == 3 )
				{
					// Runs after a1, the third reached, so b is destroyed, and in the stub
					// detached from root along with b1, before the walk gets there.
					Object.Destroy( m_B.gameObject );
				}
			} );
			Assert.Equal( [ "root" , "a" , "a1" ] , m_Reached );
		}
	}
}
