/*
 * Subclass of UUnitAssert that adds nothing beyond an empty public constructor.
 */
using UnityEngine;

public class Assert : UUnitAssert 
{
	public Assert()
	{
	}
}
