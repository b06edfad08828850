/*
 * Attribute that takes a type. Its constructor ignores the argument, so it serves only as a
 * marker.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
	public MonoPInvokeCallbackAttribute (Type type)
	{
	}
}
