// Plays the Unity engine's part through the stand-in in stubs/UnityEngine, and prints what each job of
// FuzzyEngine gives back.
using System;
using System.Collections.Generic;
using FuzzyEngine.Utilities;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace FuzzyEngine.Example
{
	public interface IGreeter : IEventSystemHandler { }

	public class Greeter : MonoBehaviour , IGreeter { }

	public class Bullet : Pool< Bullet >.Poolable
	{
		private static int s_Made;
		/// <summary>
		/// Taken from a counter shared by all bullets, so ids follow creation order from 1.
		/// </summary>
		public readonly int m_Id = ++s_Made;
	}

	public class GameSettings : Singleton< GameSettings > { }

	public class Leaderboard : Singleton< Leaderboard > { }

	public class Audio : SingletonMonoBehaviour< Audio > { }

	public static class Program
	{
		private static Greeter Make( string lName , Greeter lParent )
		{
			Greeter lGreeter = new GameObject( lName ).AddComponent< Greeter >();
			lGreeter.transform.parent = lParent?.transform;
			return lGreeter;
		}

		private static string Walk( Greeter lRoot , bool lTargetInactive )
		{
			List< string > lReached = new List< string >();
			lRoot.UnknownReceiver< IGreeter >( lGreeter => lReached.Add( ( (Component)lGreeter ).gameObject.name ) , lTargetInactive );
			return string.Join( " " , lReached );
		}

		public static void Main()
		{
			// level holds room ( inactive ) with door, and lamp, whose greeter is disabled
			Greeter lLevel = Make( "level" , null );
			// Arguments run first, so room is made under level, then door under room; the chain
			// ends at room's GameObject, which goes inactive, leaving door active itself but not
			// in the hierarchy.
			Make( "door" , Make( "room" , lLevel ) ).transform.parent.gameObject.SetActive( false );
			// Disables only lamp's Greeter; its GameObject stays active.
			Make( "lamp" , lLevel ).enabled = false;
			// Going by the tests, this walk should print level room door lamp, and the active-only
			// one just level.
			Console.WriteLine( "UnknownReceiver, inactive targeted: " + Walk( lLevel , true ) );
			Console.WriteLine( "UnknownReceiver, active only: " + Walk( lLevel , false ) );

			Pool< Bullet > lPool = new Pool< Bullet >( 2 , () => new Bullet() );
			// The third take finds the premade pair gone and builds a new bullet.
			Bullet[] lTaken = { lPool.Instance , lPool.Instance , lPool.Instance };
			Console.WriteLine( "Pool of 2, taken: " + string.Join( " " , Array.ConvertAll( lTaken , lBullet => lBullet.m_Id ) ) );
			// A pool of capacity 2 is expected to drop one of these three returns, so the next two
			// takes reuse returned bullets.
			Array.ForEach( lTaken , lBullet => lBullet.ReturnToPool() );
			Console.WriteLine( "Pool, back after return: " + lPool.Instance.m_Id + " " + lPool.Instance.m_Id );

			GameSettings lAsset = ScriptableObject.CreateInstance< GameSettings >();
			// The stub's Resources.Load finds the asset by this name.
			lAsset.name = nameof( GameSettings );
			Console.WriteLine( "Singleton with asset, loaded the asset: " + ( GameSettings.Instance == lAsset ) );
			Console.WriteLine( "Singleton without asset, new instance: " + ( Leaderboard.Instance != null ) );

			GameObject lFirst = new GameObject( "first audio" );
			GameObject lSecond = new GameObject( "second audio" );
			lFirst.AddComponent< Audio >();
			// This second Awake is expected to log and destroy second audio, so the cast prints
			// False.
			lSecond.AddComponent< Audio >();
			Console.WriteLine( "SingletonMonoBehaviour, Instance on: " + Audio.Instance.gameObject.name + ", second audio left: " + (bool)lSecond );

			GameObject lKept = new GameObject( "music" );
			lKept.AddComponent< DontDestroyOnLoad >();
			GameObject lOther = new GameObject( "enemy" );
			// Destroys every unmarked root, such as enemy, level and first audio, while music
			// carries DontDestroyOnLoad.
			SceneManager.LoadScene( "Next" );
			Console.WriteLine( "DontDestroyOnLoad, after LoadScene: music " + (bool)lKept + ", enemy " + (bool)lOther );
		}
	}
}
