/*
 * Exercises LinqList<int> through xunit facts: ordinary list editing, reuse of disposed
 * enumerators, a sorted view set through simpleSorter, Reverse, and views being dropped by
 * structural changes, plus Range.
 */
using System.Collections;
using System.Collections.Generic;
using Renlalor.LinqLite;
using Xunit;

public class LinqLiteTests
{
	static LinqList<int> Of(params int[] items)
	{
		var list = new LinqList<int>();
		foreach (var item in items)
			list.Add(item);
		return list;
	}

	/// <summary>
	/// Compares positions, not values: it snapshots the contents once and orders indices by the
	/// values there, so for 30, 10, 20 index 1 sorts before index 0.
	/// </summary>
	static IComparer<int> Ascending(LinqList<int> list)
	{
		var values = new List<int>(list);
		return Comparer<int>.Create((a, b) => values[a].CompareTo(values[b]));
	}

	[Fact]
	public void ListOperationsWork()
	{
		var list = Of(1, 2, 3);
		list.Insert(0, 0);
		list.RemoveAt(3);
		Assert.True(list.Remove(1));
		list[1] = 5;
		Assert.Equal(new[] { 0, 5 }, new List<int>(list));
		Assert.Equal(1, list.IndexOf(5));
		Assert.True(list.Contains(0));
		var copy = new int[3];
		// Copying at offset 1 leaves copy[0] at its default 0.
		list.CopyTo(copy, 1);
		Assert.Equal(new[] { 0, 0, 5 }, copy);
		var seen = new List<object>();
		foreach (var item in list)
			seen.Add(item);
		Assert.Equal(new object[] { 0, 5 }, seen);
		list.Clear();
		Assert.Empty(list);
	}

	[Fact]
	public void EnumeratorsGoBackToThePool()
	{
		var list = Of(1, 2);
		var first = ((IEnumerable<int>)list).GetEnumerator();
		first.Dispose();
		// A disposed enumerator is handed back by the next GetEnumerator call.
		Assert.Same(first, ((IEnumerable<int>)list).GetEnumerator());
		var plain = (ListEnum)list.GetEnumerator();
		plain.Dispose();
		Assert.Same(plain, ((IEnumerable)list).GetEnumerator());
	}

	[Fact]
	public void SortedViewIsReadAndReversed()
	{
		var list = Of(30, 10, 20);
		list.simpleSorter = Ascending(list);
		Assert.Equal(new[] { 10, 20, 30 }, new List<int>(list));
		Assert.Equal(0, list.IndexOf(10));
		list.Reverse();
		Assert.Equal(new[] { 30, 20, 10 }, new List<int>(list));
		list.Reverse();
		Assert.Equal(new[] { 10, 20, 30 }, new List<int>(list));
		// The index is read through the sorted view, so 10 goes, and the remaining items come back
		// in stored order.
		list.RemoveAt(0);
		Assert.Equal(new[] { 30, 20 }, new List<int>(list));
	}

	[Fact]
	public void ReverseResolvesAPendingSortFirst()
	{
		var list = Of(30, 10, 20);
		list.simpleSorter = Ascending(list);
		list.Reverse();
		Assert.Equal(new[] { 30, 20, 10 }, new List<int>(list));
	}

	[Fact]
	public void StructuralChangesDropTheView()
	{
		var list = Of(1, 2, 3);
		list.Reverse();
		list.Add(4);
		Assert.Equal(new[] { 1, 2, 3, 4 }, new List<int>(list));
		list.Reverse();
		list.Remove(4);
		Assert.Equal(new[] { 1, 2, 3 }, new List<int>(list));
		// After Remove, the indexer reads stored order again.
		Assert.Equal(3, list[2]);
	}

	[Fact]
	public void RangeCountsFromStart()
	{
		Assert.Equal(new[] { 5, 6, 7 }, Enumerable.Range(5, 3));
		Assert.Empty(Enumerable.Range(5, 0));
		// A negative count yields nothing rather than throwing.
		Assert.Empty(Enumerable.Range(5, -2));
	}
}
