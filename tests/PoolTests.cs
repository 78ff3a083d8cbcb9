/*
 * Pins down what Pool is expected to do: build capacity items up front through the initializer,
 * build more once those are taken, take items back through ReturnToPool or Dispose and run
 * OnReturnedToPool, drop a return at capacity, ignore a second return, and yield null with a null
 * initializer.
 */
using FuzzyEngine.Utilities;
using Xunit;

namespace FuzzyEngine.Tests
{
	public class Item : Pool< Item >.Poolable
	{
		public int m_Returns;

		protected override void OnReturnedToPool()
		{
			++m_Returns;
		}
	}

	public class PoolTests
	{
		/// <summary>
		/// Counts initializer calls; xUnit makes a fresh test class per test, so this starts at
		/// zero each time.
		/// </summary>
		private int m_Made;

		private Pool< Item > NewPool( int lCapacity )
		{
			return new Pool< Item >( lCapacity , () =>
			{
				++m_Made;
				return new Item();
			} );
		}

		[Fact]
		public void HandsOutPremadeInstancesThenAllocatesAndTakesThemBack()
		{
			Pool< Item > lPool = NewPool( 2 );
			Assert.Equal( 2 , m_Made );
			Item lFirst = lPool.Instance;
			Item lSecond = lPool.Instance;
			Item lThird = lPool.Instance;
			Assert.Equal( 3 , m_Made );
			Assert.Distinct( new[] { lFirst , lSecond , lThird } );

			lFirst.ReturnToPool();
			Assert.Same( lFirst , lPool.Instance );
			// Leaving the using block calls Dispose, which is expected to return the item as
			// ReturnToPool does.
			using ( lSecond ) { }
			Assert.Same( lSecond , lPool.Instance );
			Assert.Equal( 1 , lFirst.m_Returns );
			Assert.Equal( 1 , lSecond.m_Returns );
		}

		[Fact]
		public void DropsInstanceReturnedAtCapacity()
		{
			Pool< Item > lPool = NewPool( 1 );
			Item lFirst = lPool.Instance;
			Item lExtra = lPool.Instance;
			lFirst.ReturnToPool();
			lExtra.ReturnToPool();
			Assert.Equal( 1 , lExtra.m_Returns );
			Assert.Same( lFirst , lPool.Instance );
			// The extra was dropped at capacity, so once the returned first item is taken the pool
			// builds a new one.
			Assert.NotSame( lExtra , lPool.Instance );
		}

		[Fact]
		public void IgnoresSecondReturn()
		{
			Pool< Item > lPool = NewPool( 3 );
			Item lItem = lPool.Instance;
			lItem.ReturnToPool();
			lItem.Dispose();
			Assert.Equal( 1 , lItem.m_Returns );
			Assert.Same( lItem , lPool.Instance );
			Assert.NotSame( lItem , lPool.Instance );
		}

		[Fact]
		public void NullInitializerGivesNull()
		{
			Assert.Null( new Pool< Item >( 2 , null ).Instance );
		}
	}
}
