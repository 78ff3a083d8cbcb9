/*
 * Marks its game object to survive scene loads when it awakes.
 */
using UnityEngine;

namespace FuzzyEngine
{
	public sealed class DontDestroyOnLoad : MonoBehaviour
	{
		private void Awake()
		{
			DontDestroyOnLoad( gameObject );
		}
	}
}
