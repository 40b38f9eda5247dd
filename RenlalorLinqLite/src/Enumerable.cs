/*
 * Eagerly fills a LinqList<int> from Recycler with count consecutive integers from start, then
 * returns it.
 */
using System.Collections.Generic;

namespace Renlalor.LinqLite
{
	public static class Enumerable
	{
		public static IEnumerable<int> Range(int start, int count)
		{
			var d = Recycler.New<LinqList<int>>();
			int current = start;
			for (int i = 0; i < count; i++)
			{
				d.Add(current);
				++current;
			}
			return d;
		}
	}
}
