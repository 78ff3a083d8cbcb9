/*
 * Declares key-based storage for checking, deleting, reading and writing string values.
 */
using FuzzyEngine;

namespace FuzzyEngine
{
	public interface IIo
	{
		bool HasKey( string lKey );
		void DeleteKey( string lKey );

		bool GetString( string lKey , out string lValue );
		void SetString( string lKey , string lValue );
	}
}
