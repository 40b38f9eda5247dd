using System;
using System.Collections.Generic;
using Renlalor.LinqLite;

/// <summary>
/// Puts the numbers given as arguments in a LinqList, then shows them sorted, reversed and a Range
/// of as many numbers.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		var numbers = Array.ConvertAll(args, int.Parse);
		var list = new LinqList<int>();
		foreach (var number in numbers)
			list.Add(number);
		Console.WriteLine("added:    " + string.Join(" ", list.GetList()));
		// The sorter compares positions, so it reads the numbers by position.
		list.simpleSorter = Comparer<int>.Create((a, b) => numbers[a].CompareTo(numbers[b]));
		Console.WriteLine("sorted:   " + string.Join(" ", list.GetList()));
		list.Reverse();
		Console.WriteLine("reversed: " + string.Join(" ", list.GetList()));
		Console.WriteLine("range:    " + string.Join(" ", Enumerable.Range(1, numbers.Length)));
	}
}
