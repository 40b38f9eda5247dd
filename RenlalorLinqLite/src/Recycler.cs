using System;
using System.Collections;
using System.Collections.Generic;

namespace Renlalor.LinqLite
{
	/// <summary>
	/// A pool for each type: New takes an instance given back by Dispose, or makes one.
	/// </summary>
	public static class Recycler
	{
		static readonly Dictionary<Type, Stack<object>> pools = new Dictionary<Type, Stack<object>>();

		public static T New<T>() where T : new()
		{
			return New<T>(-1);
		}

		/// <summary>
		/// A capacity below 0 means none is wanted; a pooled instance keeps the capacity it has.
		/// </summary>
		public static T New<T>(int capacity) where T : new()
		{
			Stack<object> pool;
			if (pools.TryGetValue(typeof(T), out pool) && pool.Count > 0)
				return (T)pool.Pop();
			return capacity < 0 ? new T() : (T)Activator.CreateInstance(typeof(T), capacity);
		}

		/// <summary>
		/// A list is emptied on its way back, so the next New gets a clean one.
		/// </summary>
		public static void Dispose(object item)
		{
			var list = item as IList;
			if (list != null)
				list.Clear();
			Stack<object> pool;
			if (!pools.TryGetValue(item.GetType(), out pool))
				pools[item.GetType()] = pool = new Stack<object>();
			pool.Push(item);
		}
	}
}
