/*
 * Abstract ScriptableObject base with no members, from which SingletonBase derives.
 */
using UnityEngine;
using UnityEngine.Scripting;

namespace FuzzyEngine
{
	public abstract class ScriptableObjectResettable : ScriptableObject
	{ }
}
