/*
 * Checks both singleton bases against the stub: Singleton loads the asset named after its type,
 * initializes it once and reloads once it is destroyed, or makes a new instance without an asset;
 * SingletonMonoBehaviour keeps the first Awake, clears on destroy, and has a second log and
 * destroy its GameObject.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace FuzzyEngine.Tests
{
	public class Settings : Singleton< Settings >
	{
		public int m_Initialized;

		protected override void Initialize()
		{
			++m_Initialized;
		}
	}

	public class Unsaved : Singleton< Unsaved > { }

	public class Manager : SingletonMonoBehaviour< Manager > { }

	public class SingletonTests
	{
		private static Settings NewAsset()
		{
			Settings lAsset = ScriptableObject.CreateInstance< Settings >();
			// Resources.Load in the stub matches on this name.
			lAsset.name = nameof( Settings );
			return lAsset;
		}

		[Fact]
		public void InstanceLoadsAssetNamedLikeTypeAndReloadsOnceDestroyed()
		{
			Settings lAsset = NewAsset();
			Assert.Same( lAsset , Settings.Instance );
			Assert.Same( lAsset , Settings.Instance );
			Assert.Equal( 1 , lAsset.m_Initialized );

			// Destroying makes the cached asset test false, so the next Instance is expected to
			// load the new asset.
			UnityEngine.Object.Destroy( lAsset );
			Settings lReloaded = NewAsset();
			Assert.Same( lReloaded , Settings.Instance );
			Assert.Equal( 1 , lReloaded.m_Initialized );
		}

		[Fact]
		public void InstanceWithoutAssetIsNewInstance()
		{
			Assert.True( Unsaved.Instance );
			Assert.Same( Unsaved.Instance , Unsaved.Instance );
		}

		[Fact]
		public void FirstAwakeRegistersAndDestroyingItClearsInstance()
		{
			Manager lFirst = new GameObject( "first" ).AddComponent< Manager >();
			Assert.Same( lFirst , Manager.Instance );
			UnityEngine.Object.Destroy( lFirst.gameObject );
			Assert.Null( Manager.Instance );
		}

		[Fact]
		public void SecondAwakeLogsAndDestroysItsGameObject()
		{
			Manager lFirst = new GameObject( "first" ).AddComponent< Manager >();
			GameObject lSecond = new GameObject( "second" );
			// Gives the second object another component, so the test shows the whole GameObject
			// goes, not only Manager.
			lSecond.AddComponent< Handler >();
			TextWriter lError = Console.Error;
			StringWriter lLog = new StringWriter();
			// The stub's Debug writes to Console.Error, so swapping it captures the log.
			Console.SetError( lLog );
			lSecond.AddComponent< Manager >();
			Console.SetError( lError );

			Assert.Contains( "already exists" , lLog.ToString() );
			Assert.False( lSecond );
			Assert.True( lFirst.gameObject );
			Assert.Same( lFirst , Manager.Instance );
			// Clears the static Instance for later tests.
			UnityEngine.Object.Destroy( lFirst.gameObject );
		}
	}
}
