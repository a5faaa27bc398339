/*
 * Calls func with each index from 0 to i - 1, and not at all when i is zero or less.
 */
using System;

public static class IntExtensions
{
	public static void Times(this int i, Action<int> func)
	{
		for (int index = 0; index < i; index++)
		{
			func(index);
		}
	}
}
