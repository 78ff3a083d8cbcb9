/*
 * Loads a scene in the stub after marking one root with DontDestroyOnLoad, and expects that root,
 * its other component and its child to survive while the unmarked root goes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace FuzzyEngine.Tests
{
	public class DontDestroyOnLoadTests
	{
		[Fact]
		public void MarkedObjectWithComponentsAndChildrenSurvivesSceneLoad()
		{
			GameObject lKept = new GameObject( "kept" );
			Handler lHandler = lKept.AddComponent< Handler >();
			lKept.AddComponent< DontDestroyOnLoad >();
			GameObject lChild = new GameObject( "child" );
			lChild.transform.parent = lKept.transform;
			GameObject lOther = new GameObject( "other" );

			SceneManager.LoadScene( "Next" );

			Assert.True( lKept && lHandler && lChild );
			Assert.False( lOther );
		}
	}
}
