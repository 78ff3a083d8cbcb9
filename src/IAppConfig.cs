/*
 * Exposes the application version as one read-only long value.
 */
using UnityEngine;

namespace FuzzyEngine
{
	public interface IAppConfig
	{
		long AppVersion { get; }
	}
}
